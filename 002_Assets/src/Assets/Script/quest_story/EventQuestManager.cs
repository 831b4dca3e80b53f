/*
 * Coordinates the event-quest flow from stage to battle by reacting to messenger messages and
 * filling in one ParamMissionStart. On Start it requests the stages, reloads them from local
 * storage and broadcasts them to build the stage buttons. Selecting a stage records its ids and
 * asks for the mission list. Selecting a mission checks stamina, loads the supporter scene if
 * needed and requests the supporter list. Choosing a supporter and then a party slot completes the
 * parameters and sends QuestStory.MissionStart. stageIndex and isWaitToSupporterListPanel carry
 * state between the handlers, so the messages must arrive in this order.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Velnelix.RequestParameter.QuestStory;
using Velnelix.ServerAccess;
using Velnelix.ServerResponse;

public class EventQuestManager : MessageBehaviour
{
	Velnelix.ServerResponse.DataEventQuestStages eventQuestData;
	Velnelix.RequestParameter.QuestStory.ParamMissionStart paramMissionStart;

	public SupporterListPoint supporterPoint;
	/// <summary>
	/// Index into eventQuestData.items of the selected stage. onSelectStage sets it and
	/// checkStamina reads it.
	/// </summary>
	int stageIndex = 0;

	/// <summary>
	/// Set once the supporter list has been requested, so that the next mission-list tween end
	/// shows that list exactly once.
	/// </summary>
	bool isWaitToSupporterListPanel;

	protected override void OnAwake ()
	{
		base.OnAwake ();

		registerListen ();

		paramMissionStart = new Velnelix.RequestParameter.QuestStory.ParamMissionStart ();

		// The values -1, empty and null mark each field as not yet chosen. Later handlers fill
		// them in one by one.
		paramMissionStart.area_id = -1;
		paramMissionStart.event_quest_id = string.Empty;
		paramMissionStart.mission_id = -1;
		paramMissionStart.party_slot = -1;
		paramMissionStart.stage_id = -1;
		paramMissionStart.story_id = -1;
		paramMissionStart.supporter = null;

		Messenger.SendToListeners(new Message("Scene.CommonUIActive", bool.TrueString));
	}

	// Use this for initialization
	IEnumerator Start () {
		APIEventQuestStages api = gameObject.AddComponent<APIEventQuestStages> ();
		// Waits for the stages request to finish. The result is then read back from local storage,
		// not taken from the call.
		yield return StartCoroutine (api.request (null));
		
		eventQuestData = LocalStorage<Velnelix.ServerResponse.DataEventQuestStages>.LoadFromJson ();

		Messenger.SendToListeners(new ObjectMessage("QuestStory.GenerateEventQuest", eventQuestData));
	}

	void OnDestroy()
	{
		removeListen ();
	}

	#region Message handler
	void registerListen()
	{
		Messenger.RegisterListener (new Listener ("QuestStory.SelectStage", gameObject, "onSelectStage"));
		Messenger.RegisterListener(new Listener("QuestStory.GenerateMissionListComplete", gameObject, "onGenerateMissionListComplete"));
		Messenger.RegisterListener(new Listener("QuestStory.SelectMission", gameObject, "onSelectMission"));
		Messenger.RegisterListener(new Listener("QuestStory.GenerateSupporterListComplete", gameObject, "onGenerateSupporterListComplete"));
		Messenger.RegisterListener(new Listener("QuestStory.SelectSupporter", gameObject, "onSelectSupporter"));
		Messenger.RegisterListener(new Listener("QuestStory.GenerateBattleCheckComplete", gameObject, "onGenerateBattleChckComplete"));
		Messenger.RegisterListener(new Listener("QuestStory.SelectPartySlot", gameObject, "onSelectPartySlot"));
		Messenger.RegisterListener(new Listener("QuestStory.MissionListTweenFinished", gameObject, "onMissionTweenFinished"));

		// The name begins with Questory, and only a message with exactly this name reaches
		// onStaminaRecoverSuccess.
		Messenger.RegisterListener(new Listener("Questory.EventQuestStaminaRecoverSuccess", gameObject, "onStaminaRecoverSuccess"));
	}

	void removeListen()
	{
		Messenger.RemoveListener ("QuestStory.SelectStage", gameObject);
		Messenger.RemoveListener ("QuestStory.GenerateMissionListComplete", gameObject);
		Messenger.RemoveListener("QuestStory.SelectMission", gameObject);
		Messenger.RemoveListener("QuestStory.GenerateSupporterListComplete", gameObject);
		Messenger.RemoveListener("QuestStory.SelectSupporter", gameObject);
		Messenger.RemoveListener("QuestStory.GenerateBattleCheckComplete", gameObject);
		Messenger.RemoveListener("QuestStory.SelectPartySlot", gameObject);
		Messenger.RemoveListener("QuestStory.MissionListTweenFinished", gameObject);

		Messenger.RemoveListener("Questory.EventQuestStaminaRecoverSuccess", gameObject);
	}

	void onSelectStage(Message msg)
	{
		// With the unit box full, no stage opens; the player is offered more unit capacity
		// instead.
		if (CommData.MemberMe.item.isUnitCapacityFull) {
			new MissionStamina().expandUnitCapacity();
			return;
		}

		// FindIndex gives -1 when no item has this id.
		stageIndex = System.Array.FindIndex(eventQuestData.items, quest => { return quest.event_quest_id == msg.MessageValue; });

		Messenger.SendToListeners (new Message("Request.DisplayConnectingDialog", "true"));	// for loading supporter image

		var stageData = (from item in eventQuestData.items
		                 where item.event_quest_id == msg.MessageValue
		                 select item).FirstOrDefault();

		if (stageData == null)
		{
			Debug.LogWarning("not find event quest data.");
			return;
		}

		paramMissionStart.event_quest_id = msg.MessageValue;
		paramMissionStart.stage_id = StringTools.StringToInt(stageData.stage_id, 0);
		
		Messenger.SendToListeners(new ObjectMessage("QuestStory.GenerateMissionList", stageData));
	}

	void onGenerateMissionListComplete()
	{
		Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
		Messenger.SendToListeners(new Message("QuestStory.DisplayEventQuest", "false"));
		Messenger.SendToListeners(new Message("QuestStory.DisplayMissionList", "true"));
	}

	void onSelectMission(Message msg)
	{
		// A null message comes from onStaminaRecoverSuccess and reuses the mission id kept from
		// the earlier selection.
		if (msg != null)
			paramMissionStart.mission_id = int.Parse(msg.MessageValue);

		// Block has no case, so a mission costing more than max stamina does nothing here.
		switch (checkStamina())
		{
		case StaminaType.Allow:
			StartCoroutine(WaitForGenerateSupporter());
			break;

		case StaminaType.PopPurchase:
			new MissionStamina().execute();
			break;
		}
	}

	void onStaminaRecoverSuccess(Message msg)
	{
		onSelectMission (null);
	}

	IEnumerator WaitForGenerateSupporter()
	{
		yield return StartCoroutine (generateSupporter ());

		// The supporter panel is shown later, in onMissionTweenFinished, once the mission-list
		// tween has ended.
		isWaitToSupporterListPanel = true;
		Messenger.SendToListeners(new ObjectMessage("QuestStory.GenerateSupporterList", supporterPoint));
	}

	IEnumerator generateSupporter()
	{
		// Loads sc_supporter additively only when no SupporterListHandler instance exists, so
		// repeated selections reuse the loaded scene.
		if (SupporterListHandler.Instance == null)
		{
			AsyncOperation em = Application.LoadLevelAdditiveAsync("sc_supporter");
			yield return em;
		}
	}

	void onMissionTweenFinished()
	{
		if (isWaitToSupporterListPanel)
		{
			isWaitToSupporterListPanel = false;
			Messenger.SendToListeners(new Message("QuestStory.DisplaySupporterList", "true"));
		}
	}

	enum StaminaType
	{
		Allow,
		PopPurchase,
		Block,
	}

	/// <summary>
	/// Looks up the chosen mission's cost in the selected stage and compares it with the player's
	/// stamina. Example with current 20 and max 80: a cost of 15 gives Allow, 40 gives PopPurchase,
	/// and 90 gives Block. If no mission id matches, the cost stays 0, so any non-negative current
	/// stamina gives Allow.
	/// </summary>
	StaminaType checkStamina()
	{
		Debug.Log ("stageIndex => " + stageIndex + ", " + paramMissionStart.mission_id);
		int stamina = 0;

		for (int i = 0, count = eventQuestData.items[stageIndex].missions.Length; i < count; ++i)
		{
			// mission_id is stored as a string here, so the int parameter is converted with
			// ToString before comparing.
			if (eventQuestData.items[stageIndex].missions[i].mission_id == paramMissionStart.mission_id.ToString())
			{
				stamina = int.Parse(eventQuestData.items[stageIndex].missions[i].stamina);
				break;
			}
		}

		if (stamina == 0)
		{
			Debug.LogWarning("stamina is 0 !!");
		}

		bool isAllow = CommData.MemberMe.item.current_stamina >= stamina;
		bool isBlock = stamina > CommData.MemberMe.item.max_stamina;

		if (isAllow) return StaminaType.Allow;
		return isBlock ? StaminaType.Block : StaminaType.PopPurchase;
	}

	void onGenerateSupporterListComplete(Message msg)
	{
		Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
		Messenger.SendToListeners(new Message("QuestStory.DisplayMissionList", "false"));
	}

	void onSelectSupporter(ObjectMessage msg)
	{
		var supporterData = (Velnelix.ServerResponse.DataSupporters.Supporter)msg.obj;
		// Stored now; party_slot is the last field filled before MissionStart is sent.
		paramMissionStart.supporter = supporterData;

		Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
		Messenger.SendToListeners(new Message("QuestStory.GenerateBattleCheck", string.Empty));
		Messenger.SendToListeners(new ObjectMessage("QuestStory.UpdateSelectedSupporter", supporterData));
	}

	void onGenerateBattleChckComplete(Message msg)
	{
		Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
		Messenger.SendToListeners(new Message("QuestStory.DisplaySupporterList", "false"));
		Messenger.SendToListeners(new Message("QuestStory.DisplayBattleCheck", "true"));
	}

	void onSelectPartySlot(Message msg)
	{
		paramMissionStart.party_slot = int.Parse(msg.MessageValue);
		// Sends the whole parameter object built up across the earlier handlers.
		Messenger.SendToListeners(new ObjectMessage("QuestStory.MissionStart", paramMissionStart));
	}
	#endregion
}
