using System.Collections.Generic;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The quest's prefabs: the story's frame and the bonus icon (Resources), the areas of the story and the scenario's
/// and event banners' art (bundles, blank placeholders), and the list entries the quest levels clone.
/// </summary>
public static partial class Prefabs
{
	/// <summary>The bundles the quest levels load, by bundle list.</summary>
	public static readonly Dictionary<string, string[]> QuestBundles = new Dictionary<string, string[]>
	{
		{ "story", new[] { "Story_01_Area_01", "Story_01_Area_02", "Story_01_Area_03" } },
		{ "scenario_character", new[] { "momona_normal", "momona_smile" } },
		{ "missionbg", new[] { "bg_ridge" } },
		{ "eventquest_banner", new[] { "eventquest_banner_en_US", "eventquest_banner_ja_JP" } },
	};

	static void RegisterQuest()
	{
		GameObject story = Prefab("Prefab/quest/Story");
		story.AddComponent<APIQuestBonus>();
		GameObject areas = Child(story, "Area_List");
		areas.AddComponent<UIPanel>();
		UIGrid grid = areas.AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 600f;

		Prefab("Prefab/quest/Bonus").AddComponent<UISprite>();

		for (int area = 1; area <= 3; area++)
		{
			string name = "Story_01_Area_" + area.ToString("D2");
			Host.AddBundleAsset(BundleUrl("story", name), name, Area(name));
		}
		foreach (string image in QuestBundles["scenario_character"]) Host.AddBundleAsset(BundleUrl("scenario_character", image), image, new Texture2D(2, 2) { name = image });
		Host.AddBundleAsset(BundleUrl("missionbg", "bg_ridge"), "bg_ridge", new Texture2D(2, 2) { name = "bg_ridge" });
		foreach (string banner in QuestBundles["eventquest_banner"])
		{
			foreach (string stage in new[] { "101", "102", "103" }) Host.AddBundleAsset(BundleUrl("eventquest_banner", banner), stage, new Texture2D(2, 2) { name = "event_" + stage });
		}
	}

	static string BundleUrl(string list, string bundle)
	{
		return string.Format(Constants.AssetBundle.BundlePaths[list], bundle);
	}

	/// <summary>An area of the map: its title and its stage buttons, each with its name and CLEAR / NEW marks.</summary>
	static GameObject Area(string name)
	{
		GameObject area = Host.CreatePrefab(name);
		GameObject stages = Child(area, "Stages");
		for (int stage = 1; stage <= 2; stage++)
		{
			GameObject button = Child(stages, "Button_Stage_" + stage.ToString("D2"));
			button.AddComponent<UISprite>();
			button.AddComponent<BoxCollider>();
			button.AddComponent<ButtonStageHandler>();
			Child(button, "Stage_Name").AddComponent<UILabel>();
			Child(button, "Text_CLEAR!").AddComponent<UISprite>().enabled = false;
			Child(button, "Text_NEW").AddComponent<UISprite>().enabled = false;
		}
		area.AddComponent<AreaContentHandler>().areaTitle = Child(area, "Title").AddComponent<UILabel>();
		return area;
	}

	/// <summary>A mission of the list: name, stamina cost, battle count, description, element, CLEAR / NEW marks.</summary>
	public static GameObject Mission()
	{
		GameObject mission = Host.CreatePrefab("Mission");
		mission.AddComponent<UISprite>();
		mission.AddComponent<BoxCollider>();
		MissionContentHandler content = mission.AddComponent<MissionContentHandler>();
		content.labelMissionName = Child(mission, "Label Name").AddComponent<UILabel>();
		content.labelStaminaCost = Child(mission, "Label Stamina").AddComponent<UILabel>();
		content.labelBattleRound = Child(mission, "Label Battles").AddComponent<UILabel>();
		content.labelMissionDescription = Child(mission, "Label Description").AddComponent<UILabel>();
		content.spriteElementTip = Child(mission, "Element").AddComponent<UISprite>();
		Child(mission, "Sprite_Clear").AddComponent<UISprite>().enabled = false;
		Child(mission, "Sprite_New").AddComponent<UISprite>().enabled = false;
		return mission;
	}

	/// <summary>A combo of the stage: its name, its description and a mark per place of the party (children "0".."5")
	/// for the element the place needs.</summary>
	public static GameObject Combo()
	{
		GameObject combo = Host.CreatePrefab("Combo");
		ComboContentHandler content = combo.AddComponent<ComboContentHandler>();
		content.comboName = Child(combo, "Label Name").AddComponent<UILabel>();
		content.comboDescription = Child(combo, "Label Description").AddComponent<UILabel>();
		content.rootElementIcon = Child(combo, "Elements").transform;
		for (int place = 0; place < 6; place++) Child(content.rootElementIcon.gameObject, place.ToString()).AddComponent<UITexture>().enabled = false;
		return combo;
	}

	/// <summary>A supporter of the list: name, level, leader skill, the coins the choice brings, the friend mark;
	/// touching the background chooses them.</summary>
	public static GameObject SupporterEntry()
	{
		GameObject entry = Host.CreatePrefab("Supporter");
		SupporterContentHandler content = entry.AddComponent<SupporterContentHandler>();
		content.labelSupporterName = Child(entry, "Label Name").AddComponent<UILabel>();
		content.labelSupporterLevel = Child(entry, "Label Level").AddComponent<UILabel>();
		content.labelLeaderSkillTitle = Child(entry, "Label Skill Title").AddComponent<UILabel>();
		content.labelLeaderSkill = Child(entry, "Label Skill").AddComponent<UILabel>();
		content.labelLeaderSkillDescription = Child(entry, "Label Skill Description").AddComponent<UILabel>();
		content.labelMegamiCoin = Child(entry, "Label Coin").AddComponent<UILabel>();
		content.spriteFriend = Child(entry, "Friend").AddComponent<UISprite>();
		GameObject background = Child(entry, "Background");
		content.spriteBackground = background.AddComponent<UISprite>();
		content.spriteBackground.width = 600;
		content.spriteBackground.height = 120;
		background.AddComponent<BoxCollider>();
		content.dragCameraControl = background.AddComponent<UIDragCamera>();
		return entry;
	}

	/// <summary>A party's page before the battle: its name, the leader's and the supporter's skills, its units'
	/// icons and the start button.</summary>
	public static GameObject BattleCheckUnit()
	{
		GameObject page = Host.CreatePrefab("Party");
		BattleCheckUnit unit = page.AddComponent<BattleCheckUnit>();
		unit.labelPartyName = Child(page, "Label Party").AddComponent<UILabel>();
		unit.labelLeaderSkillName = Child(page, "Label Leader Skill").AddComponent<UILabel>();
		unit.labelLeaderSkillDescription = Child(page, "Label Leader Skill Description").AddComponent<UILabel>();
		unit.labelFriendSkillName = Child(page, "Label Friend Skill").AddComponent<UILabel>();
		unit.labelFriendSkillDescription = Child(page, "Label Friend Skill Description").AddComponent<UILabel>();
		unit.labelBattleOffTip = Child(page, "Label Battle Off").AddComponent<UILabel>();
		GameObject start = Child(page, "BtnBattleStart");
		start.AddComponent<UISprite>();
		start.AddComponent<BoxCollider>();
		unit.buttonBattleStart = start.AddComponent<UIButton>();
		unit.unitIconRoot = Child(page, "Units").transform;
		return page;
	}

	/// <summary>An event of the list: its banner, from the event banners' bundle; a touch lists its missions.</summary>
	public static GameObject EventEntry()
	{
		GameObject entry = Host.CreatePrefab("Event");
		entry.AddComponent<UITexture>();
		entry.AddComponent<BoxCollider>();
		entry.AddComponent<EventQuestStageBackgroundHandler>();
		entry.AddComponent<EventQuestContentHandler>();
		return entry;
	}

	/// <summary>An event mission: name, stamina cost, description, element.</summary>
	public static GameObject EventMission()
	{
		GameObject mission = Host.CreatePrefab("EventMission");
		mission.AddComponent<UISprite>();
		mission.AddComponent<BoxCollider>();
		EventMissionContentHandler content = mission.AddComponent<EventMissionContentHandler>();
		content.labelMissionName = Child(mission, "Label Name").AddComponent<UILabel>();
		content.labelStaminaCost = Child(mission, "Label Stamina").AddComponent<UILabel>();
		content.labelMissionDescription = Child(mission, "Label Description").AddComponent<UILabel>();
		content.spriteElementTip = Child(mission, "Element").AddComponent<UISprite>();
		return mission;
	}
}
