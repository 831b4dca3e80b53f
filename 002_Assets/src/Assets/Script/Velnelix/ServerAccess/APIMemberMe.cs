/*
 * Fetches the current member's data from the server, saves the response under the member storage
 * key and can optionally notify common UI listeners with the refreshed member item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class APIMemberMe : BaseRequest
	{
		public ResponseData responseData = null;
		
		/// <summary>
		/// Set before sending; when true, a successful response also broadcasts
		/// CommonUI.UpdateInfo.
		/// </summary>
		public bool updateCommonInfo = false;
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest(Velnelix.Settings.URL.MEMBER_ME, null, 40.0f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			Debug.Log(string.Format("{0}. json={1}.", this.GetType().ToString(), responseData.json));
			this.responseData = responseData;
			responseData.save(DataMemberMe.StorageKey);
			// Comes after the save, and the broadcast below reads CommData.MemberMe only after
			// this clear.
			CommData.ClearMemberMe();
			
			if (updateCommonInfo)
			{
				Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
			}
		}
	}
}
