using UnityEngine;
using System.Collections;
using Velnelix.Settings;

namespace Velnelix.ServerAccess {

	/// <summary>
	/// プレイヤーの言語をサーバーに登録
	/// </summary>
	public class APILanguage : BaseRequest {

		protected override IEnumerator sendRequest(params object[] args) {
			WWWForm param = new WWWForm();
			param.AddField("language", args[0].ToString());
			initRequest(URL.UPDATE_LANGUAGE, param, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
		}
	}
}
