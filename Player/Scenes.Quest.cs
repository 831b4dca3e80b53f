using QuestStory;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The quest levels: the story map (areas as pages, stages, missions, the scenario, the supporter and party choice
/// before a mission), the supporter list it adds, and the event quests.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_quest_story: the current story's areas as pages with their stage buttons, the mission list that a
	/// stage opens, the scenario of the current stage, the navigation between the pages and the marquee.</summary>
	public static QuestStoryManager QuestStory()
	{
		GameObject content = Content();
		Bgm(content, "BGM_Quest_Menu");
		Navigation(content, "BtnEvent");
		Marquee<QuestStoryMarqueeController>(content);

		QuestStoryAreas areas = Make("Areas", content).AddComponent<QuestStoryAreas>();
		areas.rootAreas = Make("Root", areas.gameObject).transform;
		areas.prefabBundleLoader = areas.gameObject.AddComponent<PrefabBundleLoader>();
		QuestStoryAreasPage page = Make("AreasPage", content).AddComponent<QuestStoryAreasPage>();
		page.gameObject.AddComponent<BoxCollider>();
		page.dragDetector = page.gameObject.AddComponent<DragDetector>();
		page.pageNavigatorArea = Make("PageNavigator", page.gameObject).AddComponent<PageNavigator>();
		page.storyTitle = Make("Label Title", page.gameObject).AddComponent<UILabel>();
		StoriesSelectorController stories = Make("Stories", content).AddComponent<StoriesSelectorController>();

		MissionList(content);

		GameObject scenarioRoot = Make("Scenario", content);
		ScenarioManager scenario = scenarioRoot.AddComponent<ScenarioManager>();
		scenario.scenarioObject = ScenarioObject(scenarioRoot);
		scenario.apiScenario = scenarioRoot.AddComponent<APIScenario>();
		scenarioRoot.AddComponent<QuestStoryScenario>().scenarioManager = scenario;

		BattleCheck(content);
		APIMissionStart start = Make("APIMissionStart", content).AddComponent<APIMissionStart>();
		start.apiSupporters = start.gameObject.AddComponent<APISupporters>();

		QuestStoryManager manager = Make("QuestStoryManager", content).AddComponent<QuestStoryManager>();
		manager.areasController = areas;
		manager.areasPageController = page;
		manager.storiesSelectorController = stories;
		manager.storiesGObj = stories.gameObject;
		manager.supporterPoint = Make("SupporterPoint", content).AddComponent<SupporterListPoint>();
		content.SetActive(true);
		return manager;
	}

	/// <summary>The buttons between the quest's pages: back to the top, to the map, to the missions, to the
	/// supporters, to the events or the story, with the content's and the stage's names.</summary>
	static QuestStoryNavigationManager Navigation(GameObject content, string other)
	{
		GameObject root = Make("Navigation", content);
		QuestStoryNavigationManager navigation = root.AddComponent<QuestStoryNavigationManager>();
		navigation.backToTop = BackSound(MakeButton("BtnBackToTop", root));
		navigation.backToTop.AddComponent<BtnChangeContent>().contentName = "sc_top";
		if (other == "BtnEvent") navigation.toEventButton = MakeButton(other, root);
		else navigation.toStoryButton = MakeButton(other, root);
		navigation.backToMap = BackSound(MakeButton("BtnBackToMap", root));
		navigation.backToMission = BackSound(MakeButton("BtnBackToMission", root));
		navigation.backToSupporter = BackSound(MakeButton("BtnBackToSupporter", root));
		navigation.labelCurrentContentName = Make("Label Content", root).AddComponent<UILabel>();
		navigation.labelCurrentStageNamge = Make("Label Stage", root).AddComponent<UILabel>();
		navigation.labelCurrentStageNamge.gameObject.AddComponent<UILabelHandler>().messageName = "QuestStory.UpdateStageName";
		navigation.storyBlocker = Make("StoryBlocker", root);
		return navigation;
	}

	/// <summary>sc_event_quest: the open events with their banners, the missions of the chosen event, then the same
	/// supporter and party choice as the story's.</summary>
	public static EventQuestManager EventQuest()
	{
		GameObject content = Content();
		Navigation(content, "BtnStory");
		Marquee<EventQuestMarqueeController>(content);

		GameObject events = Make("Events", content);
		EventQuestStageHandler stages = events.AddComponent<EventQuestStageHandler>();
		stages.draggablePanel = events.AddComponent<UIDraggablePanel>();
		stages.buttonsGrid = Make("Grid", events).AddComponent<UIGrid>();
		stages.buttonsGrid.arrangement = UIGrid.Arrangement.Vertical;
		stages.buttonsGrid.cellHeight = 160f;
		stages.eventListPrefab = Prefabs.EventEntry();

		GameObject list = Make("MissionList", content);
		Slide(list, "QuestStory.DisplayMissionList", "false", new Vector3(1000f, 0f, 0f));
		Slide(list, "QuestStory.DisplayMissionList", "true", Vector3.zero);
		EventMissionListHandler missions = list.AddComponent<EventMissionListHandler>();
		missions.draggableCam = list.AddComponent<UIDraggableCamera>();
		missions.listGrid = Make("Grid", list).AddComponent<UIGrid>();
		missions.listGrid.arrangement = UIGrid.Arrangement.Vertical;
		missions.listGrid.cellHeight = 120f;
		missions.listPrefab = Prefabs.EventMission();
		ComboList(list);

		BattleCheck(content);
		APIEventMissionStart start = Make("APIEventMissionStart", content).AddComponent<APIEventMissionStart>();
		start.apiSupporters = start.gameObject.AddComponent<APISupporters>();
		EventQuestManager manager = Make("EventQuestManager", content).AddComponent<EventQuestManager>();
		manager.supporterPoint = Make("SupporterPoint", content).AddComponent<SupporterListPoint>();
		content.SetActive(true);
		return manager;
	}

	static void Marquee<T>(GameObject content) where T : QuestStoryMarqueeController
	{
		GameObject marquee = Make("Marquee", content);
		QuestStoryMarqueeView view = marquee.AddComponent<QuestStoryMarqueeView>();
		view.marqueeLabel = Make("Label", marquee).AddComponent<UILabel>();
		view.marqueeLabel.gameObject.AddComponent<UILocalize>().key = "marquee_stage";
		marquee.AddComponent<T>().view = view;
	}

	/// <summary>The stage's missions: slides in when shown, out (then the supporters show) when hidden.</summary>
	static MissionListHandler MissionList(GameObject content)
	{
		GameObject list = Make("MissionList", content);
		Slide(list, "QuestStory.DisplayMissionList", "false", new Vector3(1000f, 0f, 0f));
		Slide(list, "QuestStory.DisplayMissionList", "true", Vector3.zero);
		MissionListHandler missions = list.AddComponent<MissionListHandler>();
		missions.missionPrefab = Prefabs.Mission();
		GameObject panel = Make("Panel", list);
		missions.springPanel = panel.AddComponent<SpringPanel>();
		missions.springPanel.enabled = false;
		missions.rootOfList = Make("Grid", panel).transform;
		missions.gridController = missions.rootOfList.gameObject.AddComponent<UIGrid>();
		missions.gridController.arrangement = UIGrid.Arrangement.Vertical;
		missions.gridController.cellHeight = 120f;
		ComboList(list);
		return missions;
	}

	/// <summary>The stage's combos beside its missions: the name, description and element marks of each.</summary>
	static void ComboList(GameObject list)
	{
		ComboListHandler combos = Make("ComboList", list).AddComponent<ComboListHandler>();
		combos.uiGrid = Make("Grid", combos.gameObject).AddComponent<UIGrid>();
		combos.uiGrid.arrangement = UIGrid.Arrangement.Vertical;
		combos.uiGrid.cellHeight = 80f;
		combos.comboListPrefab = Prefabs.Combo();
	}

	/// <summary>A tween that moves its object to the position when the message carries the value.</summary>
	static void Slide(GameObject go, string message, string value, Vector3 to)
	{
		TweenPosMsgOption tween = go.AddComponent<TweenPosMsgOption>();
		tween.messageName = message;
		tween.messageValue = value;
		tween.to = to;
		tween.duration = 0.3f;
		tween.enabled = false;
	}

	/// <summary>The scenario's lines: performer, background, name and dialog; a touch goes on.</summary>
	static GameObject ScenarioObject(GameObject parent)
	{
		GameObject scenario = Scenario(parent, "ScenarioContent");
		MakeMessageButton("TouchArea", "QuestStory.PlayScenario", scenario);
		return scenario;
	}

	/// <summary>The parties before the battle, one page each with the chosen supporter; a page's start button starts
	/// the mission with its party.</summary>
	static BattleCheckHandler BattleCheck(GameObject content)
	{
		GameObject root = Make("BattleCheck", content);
		root.AddComponent<BoxCollider>();
		root.AddComponent<DragDetector>();
		BattleCheckHandler check = root.AddComponent<BattleCheckHandler>();
		check.unitListRoot = Make("Parties", root).transform;
		check.battleCheckUnitPrefab = Prefabs.BattleCheckUnit();
		check.buttonNextParty = MakeButton("BtnNext", root).GetComponent<UIButton>();
		check.buttonPrevParty = MakeButton("BtnPrev", root).GetComponent<UIButton>();
		return check;
	}

	/// <summary>sc_supporter, added over the quest: the supporters (friends first), filtered by element and sorted
	/// by level, each chosen by a touch; the filter and sort button shows the choice.</summary>
	public static SupporterListHandler Supporter()
	{
		GameObject root = Make("Supporter");
		root.SetActive(false);
		GameObject cameraObject = Make("Camera", root);
		UIDraggableCamera draggable = cameraObject.AddComponent<UIDraggableCamera>();
		GameObject list = Make("List", cameraObject);
		SupporterListHandler supporters = Make("SupporterList", root).AddComponent<SupporterListHandler>();
		supporters.supporterPrefab = Prefabs.SupporterEntry();
		supporters.rootOfList = list.transform;
		supporters.tableController = list.AddComponent<UITable>();
		supporters.draggableCamera = draggable;
		supporters.viewportCamera = cameraObject.AddComponent<UIViewport>();
		supporters.apiSupporter = supporters.gameObject.AddComponent<APISupporters>();
		supporters.apiSupporter.apiShowUnit = supporters.gameObject.AddComponent<ShowUnit>();

		GameObject filter = Make("Filter", root);
		filter.AddComponent<SupporterFilterAandSortHandler>();
		foreach (string element in new[] { "None", "Flame", "Water" })
		{
			GameObject button = MakeMessageButton("BtnFilter" + element, "DialogFilterAndSort.SetFilterName", filter);
			button.GetComponent<ButtonMessageHandler>().messageValue = element;
			FilterMark(button, element);
		}
		MakeMessageButton("BtnConfirm", "DialogFilterAndSort.OnClickConfirm", filter);
		SupporterBtnFilterAndSortHandler status = MakeButton("BtnFilterAndSort", root).AddComponent<SupporterBtnFilterAndSortHandler>();
		status.spriteFilter = status.GetComponent<UISprite>();
		status.labelSort = Make("Label Sort", status.gameObject).AddComponent<UILabel>();
		root.SetActive(true);
		return supporters;
	}
}
