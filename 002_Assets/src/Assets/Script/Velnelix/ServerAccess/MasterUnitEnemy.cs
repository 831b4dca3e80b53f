/*
 * Download-queue job that fetches enemy unit master data on every run. It parses the response with
 * Json.NET, calls init on the result, and then saves it. No version check is made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class MasterUnitEnemy :BaseRequest, IDownloadQueue
	{	
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest ( Velnelix.Settings.URL.getMASTER_UNIT_ENEMY(), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			Debug.Log (responseData.json);
			DataMasterUnitEnemy data = JsonConvert.DeserializeObject<DataMasterUnitEnemy>(responseData.json);
			
			// init runs before save, so the stored object is the initialized one.
			data.init ();
			
			data.save();
		}
	}
}
