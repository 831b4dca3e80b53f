/*
 * Shows the units a summon box can yield, filtered by rarity. Init resets the loader and forces a
 * rarity refresh. Each rarity change restarts WaitForProcess, which clears the list and waits
 * until any running GenerateProcess has finished its server requests. It then cancels the running
 * generation and texture load and starts a new GenerateProcess. That process fetches the lineup
 * and any missing unit data, loads textures from cache or network, and builds the list only if the
 * box and rarity are still current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Summon
{
    public class LineUpController : MonoBehaviour
    {
        public Velnelix.ServerAccess.LotteryLineUp api_LotteryLineUp;
        public ShowUnit api_ShowUnit;

        public LineUpLoader loader;
        public LineUpListController listController;
        public LineUpView view;

        private int currentBoxID;
        private int currentRarity;

        private IEnumerator ieGenerateProcess;
        private IEnumerator ieLoadTexture;

        /// <summary>
        /// False while GenerateProcess is waiting on server requests, so a new rarity pick cannot
        /// cancel it mid-request.
        /// </summary>
        private bool isAllowStopProcess;

        void Awake()
        {
            api_LotteryLineUp.runInBackground = true;
            api_ShowUnit.runInBackground = true;

            isAllowStopProcess = true;
            view.EventChangeRarity = OnViewChangeRarity;
            view.OnRequestMove = listController.MoveList;

            listController.OnChangeDirection = delegate(EnumDirection direction) {
                view.ChangeDirectionTip(direction);
            };
        }

        public void Init(DataLotteryList.DataLottery lottery)
        {
            loader.Clean();

            currentBoxID = lottery.unit_lottery_box_id;
            // -1 differs from the 5 set on the view, so the OnViewChangeRarity call below always
            // proceeds.
            currentRarity = -1;
            view.currentRarity = 5;

            view.ResetRarityButton();
            view.SetStar();

            OnViewChangeRarity();
        }

        void OnViewChangeRarity()
        {
            if (currentRarity == view.currentRarity)
            {
                return;
            }
            
            currentRarity = view.currentRarity;

            // Started by name so that StopCoroutine with the same string can cancel a pending
            // WaitForProcess; a rapid second change replaces the first.
            StopCoroutine("WaitForProcess");
            StartCoroutine("WaitForProcess");

            view.ChangeDirectionTip(EnumDirection.None);
        }

        IEnumerator WaitForProcess()
        {
            listController.view.ClearList();

            while (!isAllowStopProcess)
            {
                yield return null;
            }

            if (ieGenerateProcess != null)
            {
                StopCoroutine(ieGenerateProcess);
            }

            if (ieLoadTexture != null)
            {
                StopCoroutine(ieLoadTexture);
            }

            ieGenerateProcess = GenerateProcess(currentBoxID, currentRarity);
            StartCoroutine(ieGenerateProcess);
        }

        IEnumerator GenerateProcess(int boxID, int rarity)
        {
            isAllowStopProcess = false;
            view.DisplayLoading();

            // The lineup is requested only when DataSummon.lineUpData does not already hold it.
            // WaitForUpdateShowUnit below indexes it without a check.
            if (!DataSummon.lineUpData.ContainsKey(boxID))
            {
                yield return StartCoroutine( api_LotteryLineUp.request(boxID) );
            }

            yield return StartCoroutine(WaitForUpdateShowUnit(boxID));

            isAllowStopProcess = true;

            yield return null;

            ieLoadTexture = WaitForLoadTexture(boxID, rarity);
            yield return StartCoroutine(ieLoadTexture);
            
            yield return new WaitForSeconds(1);

            // Checked after the one-second wait, so a box or rarity change during loading does not
            // build a stale list. The loading indicator is hidden either way.
            if (boxID == currentBoxID && rarity == view.currentRarity)
            {
                listController.Generate(boxID, view.currentRarity);
            }

            view.loadingGO.SetActive(false);
        }

        IEnumerator WaitForLoadTexture(int boxID, int rarity)
        {
            Dictionary<int, string> downloadList = loader.CheckDownloadList(boxID, rarity);
            
            // Cached bundles are loaded first. The list is then rebuilt, so only what is still
            // missing goes to the network download with its progress view.
            if (downloadList.Count > 0)
            {
                yield return StartCoroutine( loader.ExecuteDownloadByCache(downloadList) );

                downloadList = loader.CheckDownloadList(boxID, rarity);
            }

            if (downloadList.Count > 0)
            {
                view.DisplayDownloading(true);
                yield return StartCoroutine( loader.ExecuteDownload(downloadList, view.downloadView) );
                view.DisplayDownloading(false);
            }

            yield return null;

            AssetBundleManager.UnloadAll();
           
            yield return null;
        }

        IEnumerator WaitForUpdateShowUnit(int boxID)
        {
            List<DataLotteryLineupList.DataLotteryLineup> data = new List<DataLotteryLineupList.DataLotteryLineup>();
            data = DataSummon.lineUpData[boxID];

            List<string> unitIDs = new List<string>();

            foreach (DataLotteryLineupList.DataLotteryLineup item in data)
            {
                string unitID = item.unit_id.ToString();

                // Only units absent from CachedUnits are requested, and no request is made when
                // all are cached.
                if (!CommData.CachedUnits.ContainsKey(unitID))
                {
                    unitIDs.Add(unitID);
                }
            }

            if (unitIDs.Count > 0)
            {
                yield return StartCoroutine( api_ShowUnit.request(unitIDs.ToArray()) );
            }
        }
    }
}
