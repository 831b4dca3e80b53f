/*
 * Shows and hides the quest scene's navigation buttons, blocker and name labels according to the
 * current QuestPage. It starts on Map. It changes page on "true" display messages, on a "false"
 * stories message, and on back-button clicks. The event and story buttons change scenes and get
 * sprites localized by language flag.
 */
using UnityEngine;

using System.Collections.Generic;

using Velnelix.ServerResponse;
using Velnelix.RequestParameter;

/// <summary>
/// Quest story page manager.
/// </summary>
public class QuestStoryNavigationManager : MessageBehaviour
{
	public GameObject backToTop;		// 返回故事畫面
	public GameObject toEventButton;	// 活動按鈕
	public GameObject toStoryButton;	// 主線故事按鈕
	public GameObject backToMap;		// 返回劇情關卡（最高等級畫面）
	public GameObject backToMission;	// 返回關卡選單畫面（下層畫面）
	public GameObject backToSupporter;	// 返回戰前準備支援者列表畫面
	
	/// <summary>
	/// 當前的項目（故事或導覽）命名.
	/// </summary>
	public UILabel labelCurrentContentName;
	/// <summary>
	/// 當前的關卡命名.
	/// </summary>
	public UILabel labelCurrentStageNamge;
	
	public GameObject storyBlocker;
	
	private MessageRegisterHelper msgManager;
	
	/// <summary>
	/// Also aliased as Page by the marquee controller, which switches on the same values.
	/// </summary>
	public enum QuestPage
	{
		Map,
		Mission,
		Supporter,
		BattleCheck,
		StoriesList
	};
	
	protected override void OnAwake()
	{
		// Shows the Map page before any listeners are registered.
		base.OnAwake();
		
		// 初始化為Map 劇情關卡畫面
		toPage(QuestPage.Map);
		
		registerListen();
	}
	
	void OnDestroy()
	{
		// msgManager is created in registerListen, which OnAwake calls.
		msgManager.unregisterAll();
	}
	
	void registerListen()
	{
		msgManager = new MessageRegisterHelper(null);
		
		msgManager.register(new Listener("QuestStory.DisplayStories", 			  gameObject, "onChangePage"));
		msgManager.register(new Listener("QuestStory.DisplayMissionList", 		  gameObject, "onChangePage"));
		msgManager.register(new Listener("QuestStory.DisplaySupporterList",		  gameObject, "onChangePage"));
		msgManager.register(new Listener("QuestStory.DisplayBattleCheck",		  gameObject, "onChangePage"));
		
		// Back buttons call toPage directly and send no display message.
		UIEventListener.Get(backToMap).onClick 		   += x => toPage(QuestPage.Map);
		UIEventListener.Get(backToMission).onClick 	   += x => toPage(QuestPage.Mission);
		UIEventListener.Get(backToSupporter).onClick   += x => toPage(QuestPage.Supporter);
		
		if (toEventButton != null)
		{
			// The sprite name takes the localized "lang_flag" text as a suffix; a flag of "en"
			// would give "event_btn_en".
			toEventButton.GetComponentInChildren<UISprite>().spriteName = "event_btn_" + "lang_flag".Localize();
			UIEventListener.Get(toEventButton).onClick += x => Messenger.SendToListeners (new Message ("Scene.Change", "sc_event_quest"));
		}
		
		if (toStoryButton != null)
		{
			toStoryButton.GetComponentInChildren<UISprite>().spriteName = "quest_btn_" + "lang_flag".Localize();
			UIEventListener.Get(toStoryButton).onClick += x => Messenger.SendToListeners (new Message ("Scene.Change", "sc_quest_story"));
		}
	}
	
	private void onChangePage(Message msg)
	{
		// Only a true value opens the named page.
		if (bool.Parse(msg.MessageValue))
		{
			switch(msg.MessageName)
			{
			case "QuestStory.DisplayMissionList":
				toPage(QuestPage.Mission);
				break;
			case "QuestStory.DisplaySupporterList":
				toPage(QuestPage.Supporter);
				break;
			case "QuestStory.DisplayBattleCheck":
				toPage(QuestPage.BattleCheck);
				break;
			case "QuestStory.DisplayStories":
				toPage(QuestPage.StoriesList);
				break;
			default:
				break;
			}
		}
		else if (msg.MessageName == "QuestStory.DisplayStories")
		{
			toPage(QuestPage.Map);
		}
	}
	
	/// <summary>
	/// 跳頁
	/// </summary>
	/// <param name="page">QuestPage列舉.</param>
	private void toPage(QuestPage page)
	{
		// Each page leaves one back button active: Map shows backToTop, Mission shows backToMap,
		// Supporter shows backToMission and BattleCheck shows backToSupporter. StoriesList shows
		// none.
		bool isMap = page == QuestPage.Map;
		if (isMap)
		{
			// QuestStoryManager turns this into a gesture-state message with the value "True".
			Messenger.SendToListeners (new Message ("QuestStory.UpdateMissionDisplayState", "false"));
		}
		
		if(toEventButton != null)
			toEventButton.SetActive(isMap || page == QuestPage.StoriesList);
		if(toStoryButton != null)
			toStoryButton.SetActive(isMap);
		
		backToTop.SetActive(isMap);
		backToMap.SetActive(page == QuestPage.Mission);
		
		// The blocker covers the Mission, Supporter and BattleCheck pages.
		bool isActiveStoryBlocker = (!isMap && page != QuestPage.StoriesList);
		
		if (storyBlocker != null)
			storyBlocker.SetActive(isActiveStoryBlocker);
		backToMission.SetActive(page == QuestPage.Supporter);
		backToSupporter.SetActive(page == QuestPage.BattleCheck);
		
		// Exactly one of the two labels is enabled. The content name shows on Map and StoriesList,
		// and the stage name on every other page.
		labelCurrentContentName.enabled = isMap || page == QuestPage.StoriesList;
		labelCurrentStageNamge.enabled = !isMap && page != QuestPage.StoriesList;
	}
	
	static Dictionary<string, int> apg;
}
