/*
 * Shows the help pages in an embedded web view and turns the page's messages into scene changes.
 * Awake builds the localized URL, subscribes to the view's messages and hides the shared top and
 * bottom bars. Destroying it shows only the bottom bar again.
 */
using UnityEngine;
using System.Security.Policy;

public class HelpController : MessageBehaviour {
	public UniWebView uniWebView;
	public string url = "http://help.example/webview/{0}/help/";
	public string languageFlagKeyName = "lang_flag";
	public string backSceneName = "sc_basement";

	protected override void OnAwake ()
	{
		this.uniWebView.backButtonEnable = false;
		// The localized language flag is put in place of {0} in the url template.
		this.uniWebView.url = string.Format(this.url, Localization.instance.Get(this.languageFlagKeyName));
		this.uniWebView.OnReceivedMessage += this.OnReceiveMessage;

		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
		Messenger.SendToListeners(new Message("Scene.BottomCommonUIActive", "false"));
	}

	void OnDestroy ()
	{
		Messenger.SendToListeners(new Message("Scene.BottomCommonUIActive", "true"));
	}


	private void OnReceiveMessage (UniWebView webView, UniWebViewMessage message)
	{
		//OK = Close
		if (string.Equals (message.path, "close")) {
			// A close request returns to backSceneName. The two paths are checked separately, not
			// as an else chain.
			Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", this.backSceneName));
		}

		if (string.Equals (message.path, "jump_lottery")) {
			Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_summon_list"));
		}
	}


}
