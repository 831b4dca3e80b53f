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
		/// リクエストを送り、終わったら自分を消す一時オブジェクトで実行する
		/// </summary>
		protected static void CreateRequest<T>(BaseRequest.ExtendSucceededCallback succeededCallback) where T : APICrystalShop
		{
			T api = new GameObject(typeof(T).Name).AddComponent<T>();
			api.extendSucceededCallBack = succeededCallback;
			api.StartCoroutine(api.requestAndDestroy());
		}

		private IEnumerator requestAndDestroy()
		{
			yield return StartCoroutine(request());
			Destroy(gameObject);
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
