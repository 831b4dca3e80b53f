/*
 * Fetches notice counts as soon as the component starts and broadcasts them without storing
 * anything locally. NoticeInfo.UpdateInfo carries the item's sum and NoticeInfo.UpdateFriend
 * carries its updatefriends value, each as a string together with the whole item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;

using Velnelix;

using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class NoticeInfo : BaseRequest
	{

		public  NoticeInfo () : base()
		{
		}

		// Use this for initialization
		void Start ()
		{ 
			// Start calls sendRequest directly rather than the inherited request coroutine.
			StartCoroutine (sendRequest (null));
		}
	
		protected override IEnumerator sendRequest (params object[] args)
		{



			initRequest (URL.NOTICE_INFO, null, Timeout);
			yield return StartCoroutine (wwwRequest ());
		}

		protected override void succeedCallBack (ResponseData responseData)
		{
			DataNoticeInfo msgs = JsonConvert.DeserializeObject<DataNoticeInfo> (responseData.json);
			
			
			Messenger.SendToListeners (new ObjectMessage ("NoticeInfo.UpdateInfo", msgs.item.sum ().ToString (), msgs.item));
			Messenger.SendToListeners (new ObjectMessage ("NoticeInfo.UpdateFriend", msgs.item.updatefriends ().ToString (), msgs.item));
		}
	}
}
