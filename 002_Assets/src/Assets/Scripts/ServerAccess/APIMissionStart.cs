/*
 * Starts a quest mission when a "QuestStory.MissionStart" message arrives with a
 * ParamMissionStart. The parameters are kept in a field, copied into a SendParameter, recorded
 * with QuestStoryProcess and posted. The same field is read again when the response arrives, so a
 * new message before then replaces them. A successful response becomes a DataMissionStart filled
 * in with the supporter, party slot and party name, and coins are added locally. A coroutine then
 * plays sounds, waits two seconds and switches to the battle scene, while a failure sends
 * "QuestStory.MissionStartFail" before the error notice.
 */
using Velnelix.RequestParameter.QuestStory;
using Velnelix.ServerResponse;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APIMissionStart : BaseRequest
	{
		protected RequestParameter.QuestStory.ParamMissionStart paramMissionStart;

		public APISupporters apiSupporters;

		private bool isMissionStarted;

		public APIMissionStart()
		{
		}

		protected override void OnAwake() {
			base.OnAwake();

			Messenger.RegisterListener(new Listener("QuestStory.MissionStart", gameObject, "missionStart"));
		}

		protected void OnDestroy() {
			Messenger.RemoveListener("QuestStory.MissionStart", gameObject);
		}

		protected void missionStart(ObjectMessage objMsg) {
			paramMissionStart = (Velnelix.RequestParameter.QuestStory.ParamMissionStart)objMsg.obj;
			// Starts sendRequest directly as a coroutine with no arguments, because it reads
			// paramMissionStart instead.
			StartCoroutine(sendRequest(null));
		}

		protected override IEnumerator sendRequest(params object[] args) {
			displayBackToTopButtonWhenDisconnect = false;
			displayCancleButtonWhenDisconnect = true;
			Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"), null);
			SendParameter param = new SendParameter();

			// The party slot is stored globally before sending, so it is set even if the request
			// fails; the progress record below is made before sending too.
			VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot = paramMissionStart.party_slot;
			param.party_slot = paramMissionStart.party_slot;
			// int.Parse throws if member_unit_id is not numeric, and a null supporter throws here
			// as well.
			param.supporter_unit_id = int.Parse(paramMissionStart.supporter.member_unit_id);
			param.event_quest_id = paramMissionStart.event_quest_id;
			param.story_id = paramMissionStart.story_id;
			param.stage_id = paramMissionStart.stage_id;
			param.area_id = paramMissionStart.area_id;
			param.mission_id = paramMissionStart.mission_id;

			QuestStoryProcess.Record(param.story_id, param.area_id, param.stage_id, param.mission_id);

			// supporter_unit_id is left out only if it parsed to -1, while the story ids are sent
			// even when they are 0.
			WWWForm parameters = RequestParameter.ParameterTool.ConvertToWWWForm(param);

			initRequest(Velnelix.Settings.URL.QUEST_MISSION_START, parameters, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {

			FriendController.ResetRefashTime(true, FriendController.RefashType.All);

			Debug.Log(responseData.json);
			DataMissionStart dataMissionStart = JsonConvert.DeserializeObject<DataMissionStart>(responseData.json);

			dataMissionStart.supporter = paramMissionStart.supporter;

			// Adds 5 coins locally for a non-friend supporter and 10 for a friend.
			if (!FriendController.IsFriendID(paramMissionStart.supporter.member_id.ToString())) {
				CommData.MemberMe.item.coin += 5;
			}
			else {
				CommData.MemberMe.item.coin += 10;
			}

			dataMissionStart.Party_Slot = paramMissionStart.party_slot;

			var party = DataMemberPartyList.GetParty(paramMissionStart.party_slot);
			if (party != null) {
				dataMissionStart.Party_Name = party.party_name;
			}

			dataMissionStart.paramMissionStart = paramMissionStart;

			// StartCoroutine runs the coroutine at once up to its first wait, and
			// CommData.MissionStart is set right after, before the scene change that follows the
			// two-second wait.
			StartCoroutine(SucceededCallBackCoroutine(dataMissionStart));

			CommData.MissionStart = dataMissionStart;
		}

		protected override void wwwFailedCallBack(ResponseData responseData) {

			MessageManager.Instance.SendToListeners(new Message("QuestStory.MissionStartFail", string.Empty), null);

			showErrorNotice(responseData);
		}

		protected IEnumerator SucceededCallBackCoroutine(DataMissionStart dataMissionStart) {

			MQAudioPlayer.instance.StopBGM();
			MQAudioPlayer.instance.PlaySE("bt_enter");

			if (FriendController.IsFriendID(dataMissionStart.supporter.member_id)) {
				DataFriendSupporterTime.Add(dataMissionStart.supporter.member_id);
			}


			CommData.MemberMe.item.stamina_at = dataMissionStart.item.stamina_at;

			Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item), null);

			yield return new WaitForSeconds(2f);

			Messenger.SendToListeners(new Message("Scene.Change", "sc_battle_quest"), null);
			Messenger.SendToListeners(new Message("Scene.CommonUIActive", bool.FalseString), null);
			DaemonManager.SetAllDaemonsActive(false);

			(MasterAudio.Instance as MonoBehaviour).gameObject.SetActive(true);
		}

		/// <summary>
		/// supporter_unit_id starts at -1 so that ConvertToWWWForm leaves it out when it is not
		/// set.
		/// </summary>
		public class SendParameter : ParamQuestStoryBase
		{
			public int party_slot;
			public string event_quest_id;
			public int supporter_unit_id = -1;
		}
	}

}
