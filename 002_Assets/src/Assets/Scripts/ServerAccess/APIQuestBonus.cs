using Velnelix.ServerResponse;
using System.Collections;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APIQuestBonus : BaseRequest
	{
		public APIQuestBonus() {
		}

		/// <summary>
		/// Fires once on Start, always with story_id 1.
		/// </summary>
		private void Start() {
			StartCoroutine(sendRequest(new object[0]));
		}

		protected override IEnumerator sendRequest(params object[] args) {
			WWWForm wwwForm = new WWWForm();
			wwwForm.AddField("story_id", 1);
			initRequest(Velnelix.Settings.URL.QUEST_BONUS, wwwForm, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			// The raw reply is stored under the DataQuestBonus key before listeners get
			// QuestStory.UpdateBonus.
			responseData.save(LocalStorage<DataQuestBonus>.StorageKey);
			MessageManager.Instance.SendToListeners(new Message("QuestStory.UpdateBonus", string.Empty), null);
		}
	}
}
