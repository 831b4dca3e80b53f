using Velnelix.ServerResponse;
using System.Collections;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APIBasicInfo : BaseRequest, IDownloadQueue
	{
		public IEnumerator StartDownload() {
			yield return StartCoroutine(request(null));
		}

		protected override IEnumerator sendRequest(params object[] args) {
			initRequest(Velnelix.Settings.URL.BASIC_INFO, null, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			responseData.save(LocalStorage<DataBasicInfo>.StorageKey);
			DataBasicInfo.ResetData();
		}
	}
}
