using UnityEngine;
using System.Collections;

namespace Velnelix.ServerAccess
{
	/// <summary>
	/// スキル表示用マスター（CommData.SkillList が読む）
	/// </summary>
	public class MasterSkillList : BaseRequest, IDownloadQueue
	{
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine(request(null));
		}

		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest(Velnelix.Settings.URL.SKILL_LIST, null, 40.0f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			responseData.save(DataSkillList.StorageKey);
		}
	}
}
