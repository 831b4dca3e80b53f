/*
 * Reports a finished mission battle to the server and passes the result on. sendRequest takes the
 * battle log id, an event quest flag and a diamond count, and the flag picks both the endpoint and
 * the name of the log id field. On success the result is parsed and saved, then either a fresh
 * MemberMe request or a local money update follows. updateInfo then refreshes story progress and
 * member data before sending "BattleReward.Update". On failure, a DataMissionSuccess loaded from
 * local storage is sent instead when one exists; otherwise an error notice naming the battle log
 * id appears if the response has an error code.
 */
using Velnelix.ServerResponse;
using Newtonsoft.Json;
using System.Collections;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APIMissionSuccess : BaseRequest
	{
		public DisplayOperatingUnitIcon displayUnitIcon;

		public APIStoryProcess apiStoryProcress;

		public APIMemberMe apiMemberMe;

		public APIQuestStory apiQuestStory;

		public UnitList apiUnitList;

		private long battleLogId;

		private DataMissionStart dataMissionStart;

		private DataMissionSuccess dataMissionSucess;
		private DataMemberMe dataMemberMe;

		public APIMissionSuccess() {
		}

		private void Start() {
			dataMemberMe = CommData.MemberMe;
		}

		protected override IEnumerator sendRequest(params object[] args) {
			// args[0] and args[2] must print as numbers and args[1] as True or False; for example
			// {42, true, 0} posts member_event_quest_mission_battle_log_id=42 to the event URL
			// with no diamond field.
			battleLogId = long.Parse(args[0].ToString());
			var isEventQuest = bool.Parse(args[1].ToString());

			string targetURL = Velnelix.Settings.URL.QUEST_MISSION_SUCCESS;
			WWWForm wwwForm = new WWWForm();
			if (isEventQuest) {
				targetURL = Velnelix.Settings.URL.getEVENT_QUEST_MISSION_SUCCESS();
				wwwForm.AddField("member_event_quest_mission_battle_log_id", battleLogId.ToString());
			}
			else {
				wwwForm.AddField("member_quest_mission_battle_log_id", battleLogId.ToString());
			}

			int useDiamond = int.Parse(args[2].ToString());
			if (useDiamond > 0) {
				wwwForm.AddField("diamond", useDiamond.ToString());
			}

			initRequest(targetURL, wwwForm, 40f);
			Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"), null);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			dataMissionSucess = JsonConvert.DeserializeObject<DataMissionSuccess>(responseData.json);
			dataMissionSucess.save(null);

			if (dataMissionSucess.item.on_member_level_up == 1) {
				// On level-up, each response adds another MemberMe component to this object, and
				// local money is not changed here.
				MemberMe memberMe = base.gameObject.AddComponent<MemberMe>();
				StartCoroutine(memberMe.request(null));
			}
			else {
				CommData.MemberMe.item.money += (int)dataMissionSucess.item.reward_money;
				Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item), null);
			}

			// updateInfo runs after both branches.
			StartCoroutine(updateInfo());
		}

		protected override void wwwFailedCallBack(ResponseData responseData) {
			Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"), null);
			base.wwwFailedCallBack(responseData);

			// Replaces dataMissionSucess with the stored copy, which may be null.
			dataMissionSucess = LocalStorage<DataMissionSuccess>.LoadFromJson();
			if (dataMissionSucess != null) {
				Messenger.SendToListeners(new ObjectMessage("BattleReward.Update", dataMissionSucess), null);
			}
			else {
				// With no stored result and no error code, nothing is shown beyond the base
				// failure handling.
				if (!string.IsNullOrEmpty(responseData.error_code)) {
					showErrorNotice(responseData);
				}
			}
		}

		/// <summary>
		/// Looks up "msg_" plus the error code in Localization, falls back to the raw key and
		/// appends the battle log id. For code 7 with no translation and log id 42, the text is
		/// msg_7, a new line, then log id : 42. With no error code nothing is shown.
		/// </summary>
		protected override void showErrorNotice(ResponseData responseData) {
			string titleContent = "msg_";
			if (!string.IsNullOrEmpty(responseData.error_code)) {
				titleContent = "msg_" + responseData.error_code;
				string messageLabel;
				if (Localization.instance != null && !string.IsNullOrEmpty(Localization.instance.Get(titleContent))) {
					messageLabel = Localization.instance.Get(titleContent);
				}
				else {
					messageLabel = titleContent;
				}

				messageLabel = messageLabel + "\n log id : " + battleLogId.ToString();
				new MessageBox.OneClick() {
					OnConfirmButtonClicked = delegate {
						Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"), null);
					}, contentLabel = messageLabel, confirmButtonLabel = Localization.instance.Get("common_yes")
				}.Display();
				return;
			}
			return;
		}

		private IEnumerator updateInfo() {
			yield return StartCoroutine(apiStoryProcress.request(null));
			// CheckProcess reads the story progress refreshed just above. The download is started
			// but not waited for, so the reward update can go out while it is still running.
			if (apiQuestStory.CheckProcess()) {
				StartCoroutine(apiQuestStory.StartDownload());
			}
			yield return StartCoroutine(apiMemberMe.request(null));

			Messenger.SendToListeners(new ObjectMessage("BattleReward.Update", dataMissionSucess), null);
		}

		/// <summary>
		/// Shows the stage clear and any reward units in turn with short waits, applies level-up
		/// limits, adds rewards through updateMemberData and deletes the stored DataMissionStart.
		/// </summary>
		private IEnumerator rewardCheck() {
			yield return StartCoroutine(apiStoryProcress.request(null));

			if (dataMissionSucess.item.on_stage_clear == 1) {
				Messenger.SendToListeners(new Message("BattleReward.DisplayStageClear", "true"), null);
				dataMemberMe.item.diamond++;
			}
			if (dataMissionSucess.item.reward_units.Count > 0) {
				yield return new WaitForSeconds(2f);
				Messenger.SendToListeners(new Message("BattleReward.DisplayStageClear", "false"), null);
				yield return new WaitForSeconds(0.3f);
				displayUnitIcon.generateIcon(dataMissionSucess.item.reward_units);
				Messenger.SendToListeners(new Message("BattleReward.GetUnit", "true"), null);
			}
			if (dataMissionSucess.item.on_member_level_up == 1) {
				dataMemberMe.item.max_cost = dataMissionSucess.item.level_up_info.max_cost;
				dataMemberMe.item.max_friend_count = dataMissionSucess.item.level_up_info.max_friend_count;
				dataMemberMe.item.max_stamina = dataMissionSucess.item.level_up_info.max_stamina;
				dataMemberMe.item.stamina_at = "2000-01-01 00:00:00";
				Debug.Log("on_member_level_up");
			}

			this.updateMemberData();
			LocalStorage<DataMissionStart>.Delete();
		}

		private void updateMemberData() {
			dataMemberMe.item.money += dataMissionSucess.item.reward_money;
			dataMemberMe.item.member_exp += dataMissionSucess.item.reward_user_exp;
			dataMemberMe.save(null);
			Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", dataMemberMe.item), null);
		}
	}
}
