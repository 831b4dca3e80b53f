/*
 * Registers the device's push notification token with the server, posting the terminal type as its
 * number with the token from GCMRegisteredDevice.
 */
using UnityEngine;
using System.Collections;
using Velnelix.Settings;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess {

	/// <summary>
	/// プッシュ通知 端末に通知に必要なトークンを登録
	/// </summary>
	public class APIUpdateApnToken : BaseRequest {

		enum TerminalType {
			UNKNOWN = 0,
			WEB = 1,
			IOS = 2,
			ANDROID = 3
		};

		protected override IEnumerator sendRequest(params object[] args) {

			WWWForm param = new WWWForm();
			TerminalType terminalType = TerminalType.UNKNOWN;
			string apnToken = string.Empty;
			
			// The type is always overwritten with ANDROID, so the field is sent as "3" and UNKNOWN
			// is never sent.
			terminalType = TerminalType.ANDROID;
			apnToken = GCMRegisteredDevice.GetRegisteredId();
			
			param.AddField("terminal_type", ((int)terminalType).ToString());
			param.AddField("apn_token", apnToken);
			initRequest(URL.UPDATE_APN_TOKEN, param, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		/// <summary>
		/// A successful response needs no handling here.
		/// </summary>
		protected override void succeedCallBack(ResponseData responseData) {
			
		}
	}
}
