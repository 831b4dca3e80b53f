/*
 * Downloads the player's own profile and saves the raw reply under the DataMyProfileShow storage
 * key. It runs either directly or through a download queue via StartDownload. A failed save is
 * caught and logged with the raw response text, so the exception does not leave the callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using Velnelix;

using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	/// <summary>
	/// Member_my_profile_show。
	/// </summary>

	public class MyProfileShow : BaseRequest, IDownloadQueue
	{
		public IEnumerator StartDownload ()
		{
			yield return StartCoroutine (request (null));
		}
				
		
		protected override IEnumerator sendRequest (params object[] args)
		{
			initRequest (URL.getMY_PROFILE_SHOW(), null, Timeout);
			yield return StartCoroutine (wwwRequest ());
		}

		protected override void succeedCallBack (ResponseData responseData)
		{

			try { 
				responseData.save (LocalStorage<DataMyProfileShow>.StorageKey);
				

			} catch (Exception ex) {
				Debug.LogException (ex);
				Debug.LogError (this.GetType ().Name + ":(jsonString) " + responseData.wwwText);
			}

		}
	}

}
