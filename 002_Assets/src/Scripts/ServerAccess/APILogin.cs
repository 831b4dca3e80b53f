/*
 * Listens for the title screen's login message and logs in with the stored terminal code unless an
 * access token is already held. A held token or a successful response ends with a
 * TitleScreen.Logged broadcast, while a failed request loads the sc_register scene instead.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using Velnelix.Settings;
using Velnelix.ServerResponse;
using Velnelix.RequestParameter;

namespace Velnelix.ServerAccess {

	public class APILogin : BaseRequest {

		protected override void OnAwake() {
			base.OnAwake();
			// Login登録
			Messenger.RegisterListener(new Listener("TitleScreen.Login", gameObject, "login"));
		}
	
		public void login(Message m) {
			if (AuthTokenCheck()) {
				Debug.Log("already logined!");
				loggedHandler();
				return;
			}

			// The request is only started when no token is held, so an existing login is not
			// repeated.
			StartCoroutine(sendRequest());
		}
	
		public static bool AuthTokenCheck() {
			return ( CommData.Login != null && CommData.Login.item.access_token != string.Empty );
		}
	
		protected override IEnumerator sendRequest(params object[] para) {
			WWWForm param = new WWWForm();
			// 空なら文字列を、入っていたら変える!!
			param.AddField("terminal_code", CommData.Register == null ? string.Empty : CommData.Register.item.terminal_code);
			// サーバーリクエスト 
			initRequest(URL.LOGIN, param, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			// The response is saved and reloaded before the Logged broadcast, so listeners of that
			// message run after the new login data is stored.
			responseData.save(LocalStorage<DataLogin>.StorageKey);
			// Reload
			CommData.ReloadLoginData();
			loggedHandler();
		}

		protected override void wwwFailedCallBack(ResponseData responseData) {
			Application.LoadLevel("sc_register");
		}

		private void loggedHandler() {
			Messenger.SendToListeners(new Message("TitleScreen.Logged", string.Empty ), null );
		}	
	}
}
