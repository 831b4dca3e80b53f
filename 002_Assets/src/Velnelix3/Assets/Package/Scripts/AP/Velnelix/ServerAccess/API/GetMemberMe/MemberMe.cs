/*
 * Downloads the current member's own data and stores the raw JSON under the DataMemberMe storage
 * key. It then clears CommData's member cache and broadcasts CommonUI.UpdateInfo carrying
 * CommData.MemberMe.item. StartDownload lets a download queue run it with no arguments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using Velnelix;

using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class MemberMe : BaseRequest, IDownloadQueue
	{
		public IEnumerator StartDownload ()
		{
			yield return StartCoroutine (request (null));
		}
 
		protected override IEnumerator sendRequest (params object[] args)
		{
			initRequest (URL.MEMBER_ME, null, Timeout);
			yield return StartCoroutine (wwwRequest ());
		}

		protected override void succeedCallBack (ResponseData responseData)
		{
			responseData.save (LocalStorage<DataMemberMe>.StorageKey);
			CommData.ClearMemberMe ();
			Messenger.SendToListeners (new ObjectMessage ("CommonUI.UpdateInfo", CommData.MemberMe.item));
		}
	}
}
