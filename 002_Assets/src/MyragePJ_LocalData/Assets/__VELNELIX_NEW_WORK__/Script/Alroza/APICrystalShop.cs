using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Velnelix.ServerAccess
{
	public class APICrystalShop : BaseRequest
	{
		public bool isSucceed;
		public ResponseData responseData;

		protected override IEnumerator sendRequest(params object[] args)
		{
			this.isSucceed = false;
			this.responseData = null;
			initRequest(args[0].ToString(), null);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			this.isSucceed = true;
			this.responseData = responseData;
		}

		/// <summary>
		/// サーバが返した会員情報(ダイヤ、上限数など)を反映する
		/// </summary>
		protected void updateMemberMe(ResponseData responseData)
		{
			JsonConvert.PopulateObject(JObject.Parse(responseData.json)["item"].ToString(), CommData.MemberMe.item);
			CommData.MemberMe.save();
			Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
		}
	}
}
