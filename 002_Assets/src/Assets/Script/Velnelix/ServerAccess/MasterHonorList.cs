/*
 * Download-queue job for the honor master data that skips the network when the stored version is
 * current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class MasterHonorList :BaseRequest, IDownloadQueue 
	{	
		public bool forceToDownload = false;
		
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			// When skipping, no request callback will run. The job therefore marks the data as
			// downloaded and sends the queue's done message itself. Setting forceToDownload
			// bypasses this check.
			if (!forceToDownload && DataVersionManager.IsUpToDate("honor_list"))
			{
				isDataDawnloaded = true;
				Messenger.SendToListeners(new Message("DownloadManager.Downloaded", string.Empty));
				yield break;
			}
			
			initRequest ( Velnelix.Settings.URL.MASTER_HONOR_LIST, null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{			
			responseData.save(DataMasterHonorList.StorageKey);
			
			// The version is recorded only after the save, so the next run skips the download.
			DataVersionManager.UpdateVersion("honor_list");
		}
	}
}
