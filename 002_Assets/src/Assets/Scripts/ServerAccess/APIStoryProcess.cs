/*
 * Fetches the player's progress for all stories without form data, saves the raw response under
 * the DataStoryAllProcess storage key and then calls CommData.ClearStoryProcess; StartDownload
 * waits for one such request.
 */
using Velnelix.ServerResponse;
using Newtonsoft.Json;
using System.Collections;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APIStoryProcess : BaseRequest, IDownloadQueue
	{
		public APIStoryProcess() {
		}

		public IEnumerator StartDownload() {
			yield return StartCoroutine(request(null));
		}

		protected override IEnumerator sendRequest(params object[] args) {
			initRequest(Velnelix.Settings.URL.STORY_ALL_PROCRESS, null, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			responseData.save(LocalStorage<DataStoryAllProcess>.StorageKey);
			CommData.ClearStoryProcess();
		}
	}
}
