/*
 * Download-queue job that fetches the lottery list and saves the raw response. It then reloads
 * that saved copy into CommData.Lottery, so the cache matches what was stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class LotteryList : BaseRequest, IDownloadQueue 
	{
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest ( Velnelix.Settings.URL.getLOTTERY_LIST(), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			responseData.save(DataLotteryList.StorageKey);
			CommData.Lottery = LocalStorage<DataLotteryList>.LoadFromJson();
		}
	}
}
