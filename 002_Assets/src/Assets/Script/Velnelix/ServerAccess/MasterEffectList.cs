using UnityEngine;
using System.Collections;

namespace Velnelix.ServerAccess
{
	/// <summary>
	/// スキルの効果マスタ（CommData.EffectList が読む）
	/// </summary>
	public class MasterEffectList : BaseRequest, IDownloadQueue
	{
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine(request(null));
		}

		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest(Velnelix.Settings.URL.ALL_EFFECTS, null, 40.0f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			responseData.save(DataEffectList.StorageKey);
		}
	}
}
