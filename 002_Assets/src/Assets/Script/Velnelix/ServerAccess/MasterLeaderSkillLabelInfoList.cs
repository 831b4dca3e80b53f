using UnityEngine;
using System.Collections;

namespace Velnelix.ServerAccess
{
	/// <summary>
	/// リーダースキル表示用マスター（CommData.LeaderSkillLabelInfoList が読む）
	/// </summary>
	public class MasterLeaderSkillLabelInfoList : BaseRequest, IDownloadQueue
	{
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine(request(null));
		}

		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest(Velnelix.Settings.URL.ALL_LEADER_SKILL_LABEL_INFO, null, 40.0f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			responseData.save(DataLeaderSkillLabelInfoList.StorageKey);
		}
	}
}
