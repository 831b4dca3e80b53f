/*
 * Sends the player's invitation code to the invitation endpoint. CreateRequest makes a throwaway
 * GameObject that posts member_code on Start. On success it destroys itself, writes a PlayerPrefs
 * flag keyed by the class name and broadcasts Profile.MemberInvitationOver. Any failure shows a
 * localized notice chosen by the error code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Velnelix;
using Velnelix.Settings;
 
namespace Velnelix.ServerAccess
{
	public class MemberInvitation : BaseRequest
	{
		private bool ifStaticCreate;
		private string memberCode;
		
		public static void CreateRequest (string memberCode_)
		{
			GameObject tmp = new GameObject ();
			MemberInvitation comp = tmp.AddComponent<MemberInvitation> ();
			comp.ifStaticCreate = true;
			comp.memberCode = memberCode_;
		}
		
		public void Start ()
		{
			// Instances built any other way do nothing on Start.
			if (!ifStaticCreate)
				return;
			StartCoroutine (sendRequest (memberCode));
		}
		
		protected override IEnumerator sendRequest (params object[] args)
		{

			string url = URL.getMemberInvitation ();
			WWWForm wwwParams = new WWWForm ();
			wwwParams.AddField ("member_code", args [0].ToString ());
			initRequest (url, wwwParams, Timeout);
			 
			yield return StartCoroutine (wwwRequest ());
		}
		
		protected override void succeedCallBack (ResponseData responseData)
		{
			if (!ifStaticCreate)
				return;
			else {
				Destroy (this.gameObject);
                // The key is the type's full name, Velnelix.ServerAccess.MemberInvitation, and the
                // stored value is "1".
                PlayerPrefs.SetString(typeof(MemberInvitation).ToString(), "1");

				Messenger.SendToListeners (new Message ("Profile.MemberInvitationOver", string.Empty));
			}
		}

		protected override void wwwFailedCallBack (ResponseData responseData)
		{
			base.wwwFailedCallBack (responseData);
			
			MessageBox.Notice notice = new MessageBox.Notice();

			switch (responseData.error_code)
			{
                case "max_hosted_count":
                    notice.contentLabel = Localization.instance.Get("invitation_limit");
                    break;

                case "mutual_invitation":
                    notice.contentLabel = Localization.instance.Get("invitation_repeat");
                    break;

                // Any other error code, including an empty one, falls back to the not-found
                // message.
                default:
                    notice.contentLabel = Localization.instance.Get("not_find_Frient");
                    break;
			}
			 
			notice.duringTime = 0.3f;
			notice.Display ();
			// The notice is shown for every instance, but only CreateRequest instances are
			// destroyed.
			if (!ifStaticCreate)
				return;
			Destroy (this.gameObject);             
		}
	}
}
