/*
 * Downloads the present box list and saves the raw reply under the DataPresentList storage key. It
 * runs on Start when isLoadOnStart is set, or through a download queue via StartDownload. Save
 * errors are caught and logged with the raw response text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using String = System.String;
using Object = UnityEngine.Object;

using MiniJSON;
using Newtonsoft.Json;

using Newtonsoft.Json.Linq;
 
using Gu3.Localization;

using Velnelix;


using Velnelix.Settings;


namespace Velnelix.ServerAccess
{
	public class PresentList : BaseRequest, IDownloadQueue
	{
		public bool isLoadOnStart=false;
		public IEnumerator StartDownload ()
		{
			yield return StartCoroutine (request (null));
		}

		void Start ()
		{
			if (isLoadOnStart)
				StartCoroutine (request (null));
		}
		
		public bool success;

		protected override IEnumerator sendRequest (params object[] args)
		{ 

			success = false;

			initRequest (Velnelix.Settings.URL.PRESENT_LIST,null, Timeout);
			yield return StartCoroutine (wwwRequest ());
		}
		
		protected override void succeedCallBack (ResponseData responseData )
		{
			try { 
				
				// success is set before the save, so it reads true even when saving throws.
				success = true;
				responseData.save(LocalStorage<DataPresentList>.StorageKey);
			
			} catch (Exception ex) {
				Debug.LogException (ex);
				Debug.LogError (this.GetType ().Name + ":(jsonString) " + responseData.wwwText);
			}
			
		}
		
		
	}
	
}
