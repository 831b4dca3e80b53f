/*
 * Rotates advertisement banners for summon lotteries and reports which lottery box the shown
 * banner belongs to when it is clicked. Awake reads the language flag used in bundle names, and
 * DownloadBundle fetches the banner bundle. Init then maps each advertised box id to a banner
 * name, hands the names to the view, and starts the rotation loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Summon
{
    public class ADBannerController : MonoBehaviour
    {
        public AdBannerView view;

        private Dictionary<int, string> bannerList;
        private List<string> assetNameList = new List<string>();

        private List<int> boxID_List = new List<int>();
        private int currentBannerBoxID = int.MinValue;

        private string langFlag = string.Empty;

        /// <summary>
        /// Receives the box id of the banner on screen; until Run has shown a banner, that id is
        /// int.MinValue.
        /// </summary>
        public Action<int> OnSelectedAD;

        void Awake()
        {
            this.langFlag = Localization.instance.Get("lang_flag");

            view.OnClickedAD = OnViewClicked;
        }

        public IEnumerator DownloadBundle()
        {
            string subPath = "ad_banner_" + langFlag;

            yield return StartCoroutine(view.DownloadBundle("adbanner", subPath));
        }

        public void Init()
        {
            DataLotteryList lotteryData = CommData.Lottery;

            string bundleName;

            bannerList = new Dictionary<int, string>();
            boxID_List.Clear();
            assetNameList.Clear();

            foreach (DataLotteryList.DataLottery lottery in lotteryData.items)
            {
                // Lotteries with on_ad_banner of zero or less get no banner. A box id that appears
                // twice would make Add throw.
                if (lottery.on_ad_banner <= 0)
                {
                    continue;
                }

                // Box 12 yields "ad_banner_12_" followed by the language flag.
                bundleName = string.Format("ad_banner_{0}_" + langFlag,
                    lottery.unit_lottery_box_id, langFlag);

                bannerList.Add(lottery.unit_lottery_box_id, bundleName);
            }

            view.InitSpriteList(bannerList.Values.ToList());

            if (bannerList.Count > 0)
            {
                StartCoroutine(Run());
            }
        }

        IEnumerator Run()
        {
            int index = 0;
            List<int> bannerKeyList = bannerList.Keys.ToList();
            string assetName = string.Empty;

            while (true)
            {
                currentBannerBoxID = bannerKeyList[index];

                bannerList.TryGetValue(currentBannerBoxID, out assetName);
                if (bannerList.TryGetValue(currentBannerBoxID, out assetName))
                {
                    view.ChangeAD(assetName);
                }

                index++;
                // Wraps to the first banner after the last one; with keys 3 and 7 the order is 3,
                // 7, 3, 7, each shown for eight seconds.
                index = (index == bannerKeyList.Count) ? 0 : index;

                yield return new WaitForSeconds(8);
            }
        }

        void OnViewClicked()
        {
            if (OnSelectedAD != null)
            {
                OnSelectedAD(currentBannerBoxID);
            }
        }
    }
}
