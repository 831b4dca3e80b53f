using UnityEngine;

namespace Summon {
    /// <summary>
    /// ガチャリストのバナー1つ分を管理するクラス
    /// </summary>
    public class BannerList : MonoBehaviour {
        /// <summary>
        /// バナー画像
        /// </summary>
        public UITexture banner;
        /// <summary>
        /// ラインナップ表示ボタン（バナーの子供）
        /// </summary>
        public GameObject lineUpButton;
        /// <summary>
        /// このバナーのガチャデータ
        /// </summary>
        public DataLotteryList.DataLottery lotteryData;

        public void SetData(DataLotteryList.DataLottery data) {
            lotteryData = data;
        }

        /// <summary>
        /// ダウンロード済みのバナーバンドルからガチャのバナー画像を設定する
        /// </summary>
        public void LoadBanner() {
            var spriteName = string.Format("summon_banner_{0}_{1}",
                lotteryData.unit_lottery_box_id,
                Localization.instance.Get("lang_flag"));
            banner.mainTexture = BannerLoader.Instance.GetTexture(spriteName);
        }

        /// <summary>
        /// ラインナップボタンを表示しない
        /// </summary>
        public void DisableLineUp() {
            lineUpButton.SetActive(false);
        }
    }
}
