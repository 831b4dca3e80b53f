/*
 * Runs the quest-story selection flow by passing messages in a fixed order. Selecting a mission
 * stores a ParamMissionStart and checks stamina. If stamina is enough, the supporter list is
 * generated. Choosing a supporter leads to the battle check, and choosing a party slot sends that
 * same object on as "QuestStory.MissionStart". Each step fills in more of paramMissionStart, so
 * every later handler depends on a mission having been selected first. Two flags carry state
 * across messages: a one-time supporter setup, and a pending request to show the supporter list
 * once the mission list tween ends.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using Velnelix.ServerResponse;
using Velnelix.RequestParameter;
using Velnelix.RequestParameter.QuestStory;

namespace QuestStory 
{
	using DataSupporter = DataSupporters.Supporter;
	
	public class QuestStoryManager : MessageBehaviour
	{
		/// <summary>
		/// 是否清除儲存的劇情進度
		/// </summary>
		public bool cleanScenarioFlag;
		
		public QuestStoryAreas areasController;
		public QuestStoryAreasPage areasPageController;
		public StoriesSelectorController storiesSelectorController;
		public SupporterListPoint supporterPoint;
		
		public GameObject storiesGObj;
		
		/// <summary>
		/// Set when a mission is selected, given a supporter in onSelectedSupporter, and given a
		/// party slot in onSelectPartySlot before it is sent out.
		/// </summary>
		private ParamMissionStart paramMissionStart;
		
		private MessageRegisterHelper msgRegisterHelper;
					
		/// <summary>
		/// Set only after the stamina check passes. onMissionTweenFinished uses it up, so the
		/// supporter list opens once per selection and not after unrelated tweens.
		/// </summary>
		private bool isWaitToSupporterListPanel;
		
		/// <summary>
		/// Once true, later selections skip the scene load and icon warm-up. No shown code resets
		/// it during this object's lifetime.
		/// </summary>
		private bool isGenerateSupporter;
		
		/// <summary>
		/// Most listeners are bound by method-name strings, so renaming those handlers silently
		/// stops them receiving their messages.
		/// </summary>
		protected override void OnAwake ()
		{
			// 註冊StoriesSelectorController event
			storiesSelectorController.OnSelectedStory = areasController.GenerateArea;
			
			// 註冊QuestStoryAreasController event
			areasController.GenerateCompleted = areasPageController.AssignPageNavigatorComponent;
			
			// 註冊所有的事件監聽
			msgRegisterHelper = new MessageRegisterHelper (null);
			msgRegisterHelper.register (new Listener ("QuestStory.UpdateMissionDisplayState", gameObject, 		"updateMissionDisplayStatus"	));
			msgRegisterHelper.register (new Listener ("QuestStory.SelectMission",			  gameObject, 		"onSelectedMission"				));
			msgRegisterHelper.register (new Listener ("QuestStory.GenerateSupporterListComplete", gameObject, 	"onGenerateSupporterListComplete"	));
			msgRegisterHelper.register (new Listener ("QuestStory.SelectSupporter",			  gameObject, 		"onSelectedSupporter"			));
			msgRegisterHelper.register (new Listener ("QuestStory.GenerateBattleCheckComplete", gameObject, 	"onGenerateBattleCheckComplete"	));
			msgRegisterHelper.register (new Listener ("QuestStory.SelectPartySlot",			  gameObject, 		"onSelectPartySlot"				));
			
			msgRegisterHelper.register (new Listener ("QuestStory.MissionListTweenFinished",  gameObject, "onMissionTweenFinished"));
			
			// 故事選擇頁面
			msgRegisterHelper.register (new Listener ("QuestStory.DisplayStories", 			  gameObject, displayStories));
			
			msgRegisterHelper.register (new Listener ("Questory.StaminaRecoverSuccess",		  gameObject, "onStaminaRecoverSuccess"));
			
			Messenger.SendToListeners (new Message ("Scene.CommonUIActive", true.ToString ()));
		}
		
		private void OnDestroy ()
		{
			// Skips cleanup when OnAwake never created the helper.
			if (msgRegisterHelper != null)
			{
				msgRegisterHelper.unregisterAll();
				msgRegisterHelper = null;
			}
		}
		
		private void Start ()
		{
			if (cleanScenarioFlag == true)
			{
				PlayerPrefs.DeleteKey ("ScenarioKey");
			}
			
			Messenger.SendToListeners (new Message ("PageNavigator.UpdatePageInfo", String.Empty));
		}
		
		private void onSelectedMission(ObjectMessage objMsg)
		{
			// A null message comes from stamina recovery, so the previously stored mission is
			// checked again.
			if (objMsg != null)
			{
				paramMissionStart = (ParamMissionStart) objMsg.obj;
			}
			
			// 檢查體力
			if (CheckStamina())
			{
				isWaitToSupporterListPanel = true;
				StartCoroutine(generateSupporter());
			}
			else
			{
				// When stamina is short, recovery is offered. onStaminaRecoverSuccess then
				// re-enters this method with null so the same mission is retried.
				new MissionStamina().execute();
			}
			
		}
		
		private void onStaminaRecoverSuccess(ObjectMessage objMsg)
		{
			onSelectedMission(null);
		}
		
    	IEnumerator generateSupporter ()
		{
			// 動態Load SupporterList Level
			if (isGenerateSupporter == false)
			{
				isGenerateSupporter = true;
				
				// Loads the supporter scene additively only when no handler instance exists yet,
				// and yield waits until it has loaded.
				if (SupporterListHandler.Instance == null)
				{
					AsyncOperation aop = Application.LoadLevelAdditiveAsync ("sc_supporter");
					yield return aop;
				} 
				
				// Requests an icon for each unit in each saved party. Units missing from
				// CommData.UnitList are skipped.
				DataMemberPartyList data = LocalStorage<DataMemberPartyList>.LoadFromJson (); 
				
				foreach (var item in data.parties)
				{
					string[] partyUnits = item.Value.GetPartyUnits();
					foreach(var unit in partyUnits)
					{
						
						if(CommData.UnitList != null)
						{
							if(CommData.UnitList.unitItems.ContainsKey(unit))
							{
								DataUnitList.DataUnitItem unitData = CommData.UnitList.unitItems[unit];
								UnitIconRuntimePool.GetUnitIcon(unitData.unit_id,null);
							}
						}
					}
				}
			}
			
			// Sent on every call, including calls where the setup above was skipped.
			Messenger.SendToListeners (new ObjectMessage ("QuestStory.GenerateSupporterList", supporterPoint));
		}
		
		/// <summary>
		/// 檢查體力.
		/// </summary>
		/// <returns>true:體力足夠；false:體力不足.</returns>
		private bool CheckStamina()
		{
			// Area, stage and mission ids are 1-based positions, so for example area_id 2 reads
			// areas[1]. An id outside the list throws.
			DataQuestStory story = CommData.Quest.stories[paramMissionStart.story_id];
			DataQuestStory.Area area = story.item.areas[paramMissionStart.area_id - 1];
			DataQuestStory.Stage stage = area.stages[paramMissionStart.stage_id - 1];
			DataQuestStory.Mission mission = stage.missions[paramMissionStart.mission_id - 1];
			
			// Replaces the positional pick with the entry whose mission_id matches. If none
			// matches, the positional entry is used.
			foreach(DataQuestStory.Mission m in stage.missions)
			{
				if (m.mission_id == paramMissionStart.mission_id )
				{
					mission = m;
					break;
				}
			}
			
			// Equal stamina passes; for example 10 current against a cost of 10 returns true.
			return (CommData.MemberMe.item.current_stamina >= mission.stamina);
		}
		
		private void onGenerateSupporterListComplete ()
		{
			// Hiding the mission list starts its tween. onMissionTweenFinished then opens the
			// supporter list if one is pending.
			Messenger.SendToListeners (new Message ("QuestStory.DisplayMissionList", "false"));
		}
		
		private void onMissionTweenFinished()
		{
			if (isWaitToSupporterListPanel)
			{
				isWaitToSupporterListPanel = false;
				Messenger.SendToListeners (new Message ("QuestStory.DisplaySupporterList", "true"));
			}
		}
		
		private void onSelectedSupporter(ObjectMessage objMsg)
		{
			DataSupporter supporter = (DataSupporter) objMsg.obj;
			// Stores the supporter before the battle check is generated, so
			// onGenerateBattleCheckComplete can forward it.
			paramMissionStart.supporter = supporter;
			
			Messenger.SendToListeners (new Message ("QuestStory.DisplaySupporterList", "false"));
			Messenger.SendToListeners (new Message ("QuestStory.GenerateBattleCheck", string.Empty));
		}
		
		private void onGenerateBattleCheckComplete (Message msg)
		{
			Messenger.SendToListeners (new Message ("QuestStory.DisplayBattleCheck", "true"));
			Messenger.SendToListeners (new ObjectMessage ("QuestStory.UpdateSelectedSupporter", paramMissionStart.supporter));
		}
		
		private void onSelectPartySlot(Message msg)
		{
			// Parses the slot from the message text, for example "2" becomes 2. Non-numeric text
			// throws.
			paramMissionStart.party_slot = Convert.ToInt32 (msg.MessageValue);
			
			Messenger.SendToListeners (new ObjectMessage ("QuestStory.MissionStart", paramMissionStart));
		}
		
		private void updateMissionDisplayStatus(Message m)
		{
			bool displayStatus = bool.Parse(m.MessageValue);
			// Sends the opposite state as "True" or "False"; a value of "false" becomes "True".
			// bool.Parse throws on any other text.
			Messenger.SendToListeners (new Message ("Questory.GestureState", (!displayStatus)+""));
		}
		
		/// 故事
		private void displayStories (Message msg)
		{
		}
	}
}
