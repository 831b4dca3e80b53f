/*
 * Web view for a lottery's detail page. OnAwake sets up the inset and the back button and sets
 * manualFlag. Display sets the URL, shows the view and starts one load coroutine. The back button
 * leads to CloseProcess.
 */
using UnityEngine;

namespace Summon {
    public class SummonLotteryDetailView : SharedWebViewController {
        public System.Action CloseWebView;

        protected override void OnAwake() {

            InitInset();
            InitButton();
            manualFlag = true;
        }

        protected override void InitButton() {
            if(backButton != null) {
                UIEventListener.Get(backButton).onClick = (go) => { CloseProcess(); };
            }
        }



        public void Display(string defaultURL) {
            url = defaultURL;
            InitUrl();
            uniWebView.Show();
            //ローディングアイコンの表示フラグを立てるためループでなく1回だけ処理するコルーチンを流し込む
            StartCoroutine(ExecuteLoadURL(url));
        }

        /// <summary>
        /// Stops the load, hides the view and the loading dialog, then calls CloseWebView if a
        /// caller has set it.
        /// </summary>
        protected override void CloseProcess() {
            uniWebView.Stop();
            uniWebView.Hide();
            showLoadingDialog(false);
            if(CloseWebView != null) {
                CloseWebView();
            }
        }
    }
}
