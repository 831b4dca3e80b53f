/*
 * Posts a new member description to the server as a single form field and, on success, shows a
 * localized notice for 1.5 seconds; the response body is not stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class APIUpdateMemberDescription : BaseRequest
	{
		public ResponseData responseData = null;
		
		public bool updateCommonInfo = false;
		
		private enum EnumParams
		{
			/// <summary>
			/// The member name becomes the form field name through ToString, so renaming it changes
			/// the request.
			/// </summary>
			member_description,
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			WWWForm wwwParams = new WWWForm();
			// args[0] must exist and be non-null, or this throws before any request is made.
			wwwParams.AddField(EnumParams.member_description.ToString(), args[0].ToString());
			initRequest(Velnelix.Settings.URL.UPDATE_MEMBER_DESCRIPTION, wwwParams, 40.0f);
			yield return StartCoroutine(wwwRequest());
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			MessageBox.Notice notice = new MessageBox.Notice();
			notice.contentLabel = Localization.instance.Get("msg_update_member_description");
			notice.duringTime = 1.5f;
			notice.Display();
		}
	}
}
