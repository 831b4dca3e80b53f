using UnityEngine;
using System.Collections;
using Velnelix.Settings;

namespace Velnelix.ServerAccess {

	/// <summary>
	/// 端末のタイムゾーンをサーバーに登録
	/// </summary>
	public class APIUpdateTimeZone : BaseRequest {

		private string timezone;

		public IEnumerator UpdateTimeZone() {
			yield return StartCoroutine(request(TimeZone.GetCurrentOffset()));
		}

		protected override IEnumerator sendRequest(params object[] args) {
			timezone = (string)args[0];

			WWWForm param = new WWWForm();
			param.AddField("timezone", timezone);
			initRequest(URL.UPDATE_TIMEZONE, param, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			TimeZone.SetLocalOffset(timezone);
		}
	}
}
