/*
 * Download-queue job for friendly unit master data. The data is saved raw and tracked under the
 * "unit_friendly_list" version key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	#region class MasterUnitFriendly
	public class MasterUnitFriendly : BaseRequest, IDownloadQueue 
	{		
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			// When the version is current, nothing is fetched. The job marks itself downloaded and
			// sends the queue's done message, because no callback will. Unlike the honor list,
			// there is no force option.
			if (DataVersionManager.IsUpToDate("unit_friendly_list"))
			{
				isDataDawnloaded = true;
				Messenger.SendToListeners(new Message("DownloadManager.Downloaded", string.Empty));
				yield break;
			}
			
			initRequest ( Velnelix.Settings.URL.getMASTER_UNIT_FRIENDLY (), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{			
			responseData.save(DataMasterUnitFriendly.StorageKey);
			
			DataVersionManager.UpdateVersion("unit_friendly_list");
		}
	}
	#endregion
}
