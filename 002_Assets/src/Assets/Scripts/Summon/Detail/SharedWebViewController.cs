using System.Collections;
using UnityEngine;

/// <summary>
/// Webビューで記事を表示する画面の共通クラス
/// </summary>
public class SharedWebViewController : MessageBehaviour {
    public UniWebView uniWebView;
    /// <summary>
    /// 戻るボタン
    /// </summary>
    public GameObject backButton;
    /// <summary>
    /// 表示するURL（{0}に言語フラグが入る）
    /// </summary>
    public string url;
    /// <summary>
    /// 画面上部（戻るボタン）に空ける高さ。画面の高さに対する割合
    /// </summary>
    public float headerRate = 0.1f;
    /// <summary>
    /// trueの時は開始時に表示せず、継承先が表示する
    /// </summary>
    protected bool manualFlag;

    protected override void OnAwake() {
        InitInset();
        InitButton();
    }

    void Start() {
        if(manualFlag) {
            return;
        }
        InitUrl();
        uniWebView.Show();
        StartCoroutine(ExecuteLoadURL(url));
    }

    /// <summary>
    /// 戻るボタンの分を空けてWebビューを表示する
    /// </summary>
    protected void InitInset() {
        int top = (int)(Screen.height * headerRate);
        uniWebView.insets = new UniWebViewEdgeInsets(top, 0, 0, 0);
    }

    protected virtual void InitButton() {
        if(backButton != null) {
            UIEventListener.Get(backButton).onClick = (go) => { CloseProcess(); };
        }
    }

    /// <summary>
    /// URLに言語フラグを入れる
    /// </summary>
    protected void InitUrl() {
        url = string.Format(url, Localization.instance.Get("lang_flag"));
    }

    /// <summary>
    /// ローディングを表示してURLを読み込む
    /// </summary>
    protected IEnumerator ExecuteLoadURL(string loadUrl) {
        showLoadingDialog(true);
        WWW www = new WWW(loadUrl);
        yield return www;

        if(string.IsNullOrEmpty(www.error)) {
            uniWebView.LoadHTMLString(www.text, loadUrl);
        } else {
            Debug.LogWarning("cann't load url =>" + loadUrl + " : " + www.error);
        }
        showLoadingDialog(false);
    }

    protected virtual void CloseProcess() {
        uniWebView.Stop();
        uniWebView.Hide();
        showLoadingDialog(false);
    }

    protected void showLoadingDialog(bool show) {
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", show.ToString()));
    }
}
