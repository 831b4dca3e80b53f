/*
 * Starts every request in api at once and waits for each one to report through the
 * "DownloadManager.Downloaded" message before this flow step ends. ExtendAction sets each request
 * to run in the background, without manual completion and without the back-to-top button on
 * disconnect. OnApiDownloaded counts the reports. When the count reaches api.Length, it removes
 * the listener, loads the stored member party into RegisterData.memberParty and calls Finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerResponse;
using static DataMemberPartyList;

namespace ObmeRio.Register {
    /// <summary>
    /// 初期ユーザーデータを取得する
    /// </summary>
    public class DownloadData : ObmeRioFlow {
        /// <summary>
        /// データ取得するapi
        /// </summary>
        public BaseRequest[] api;
        /// <summary>
        /// 完了数をカウントする
        /// </summary>
        private int completedCout;

        protected override IEnumerator ExtendAction() {
            //監視開始
            MessageManager.Instance.RegisterListener(
                new Listener("DownloadManager.Downloaded", gameObject, "OnApiDownloaded"));
            // The listener is registered before any request starts, so a request that finishes
            // quickly cannot report before anyone is listening.
            yield return null;
            foreach(var a in api) {
                a.manualDownloadedFlag = false;
                a.runInBackground = true;
                a.displayBackToTopButtonWhenDisconnect = false;
                StartCoroutine(a.request(null));
            }

        }

        private void OnApiDownloaded( ) {
            //終了した数を数える
            completedCout++;
            Debug.Log("Download Data Completed :" + completedCout + "/" + api.Length);
            //指定数終了したら完了する
            if(completedCout == api.Length) {
                MessageManager.Instance.RemoveListener(
                    "DownloadManager.Downloaded",
                    gameObject);
                RegisterData.memberParty = LocalStorage<DataMemberParty>.LoadFromJson();
                Finished();
            }
        }
    }
}
