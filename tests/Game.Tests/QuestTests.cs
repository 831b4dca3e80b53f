using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The quest: the story map, its scenario, a mission's start, the event quests, and the return after a battle.</summary>
public class QuestTests : GameTest
{
	/// <summary>A returning player through the download check to the home screen, then the quest button.</summary>
	static void OpenQuest()
	{
		LandHome();
		Tap(GameObject.Find("Content/BtnClose"));
		RunUntil(() => GameObject.Find("Content/TopScroll") != null, "the top page");
		Host.Frames(2);
		Tap(GameObject.Find("Content/TopScroll/Grid/BtnQuest"));
		RunUntil(() => Area(2) != null, "the story map shows its areas");
		Host.Frames(30);
	}

	/// <summary>The supporters' units, as the unit master answers them.</summary>
	const string SupporterUnits = "{\"error\":0,\"data\":{\"items\":[{\"unit_id\":\"11\",\"element_type\":1,\"rarity\":3},{\"unit_id\":\"12\",\"element_type\":2,\"rarity\":3},{\"unit_id\":\"13\",\"element_type\":1,\"rarity\":4}]}}";

	/// <summary>On the map: the current stage's missions, then the mission (by its place in the list) chosen.</summary>
	static void ChooseMission(int place)
	{
		Tap(Area(2).Find("Stages/Button_Stage_01").gameObject);
		Host.Frames(30);
		Tap(Transform("Content/MissionList/Panel/Grid").GetChild(place).gameObject);
		Host.Frames(5);
	}

	/// <summary>The supporters shown, in the list's order.</summary>
	static string[] Supporters()
	{
		Transform list = Transform("Content/Supporter/Camera/List");
		if (list == null) return new string[0];
		return list.GetComponentsInChildren<SupporterContentHandler>().OrderBy(s => s.transform.localPosition.y * -1).Select(s => s.labelSupporterName.text).ToArray();
	}

	static void ChooseSupporter(string name)
	{
		Tap(Transform("Content/Supporter/Camera/List").GetComponentsInChildren<SupporterContentHandler>().Single(s => s.labelSupporterName.text == name).spriteBackground.gameObject);
		RunUntil(() => GameObject.Find("Content/BattleCheck/Parties/1") != null, "the parties show");
		Host.Frames(5);
	}

	/// <summary>The won battle's result screen reports the result, as it does on its start, and waits for its answer.</summary>
	static void ReportSuccess(long logId, bool eventQuest)
	{
		GameObject result = Make("BattleResult");
		Velnelix.ServerAccess.APIMissionSuccess success = result.AddComponent<Velnelix.ServerAccess.APIMissionSuccess>();
		success.apiStoryProcress = result.AddComponent<Velnelix.ServerAccess.APIStoryProcess>();
		success.apiMemberMe = result.AddComponent<Velnelix.ServerAccess.APIMemberMe>();
		success.apiQuestStory = result.AddComponent<Velnelix.ServerAccess.APIQuestStory>();
		bool reported = false;
		MessageManager.Register("BattleReward.Update", result, m => reported = true);
		DaemonManager.SetAllDaemonsActive(true);
		success.StartCoroutine(success.request(new object[] { logId, eventQuest.ToString(), 0 }));
		RunUntil(() => reported, "the result is reported");
	}

	static IEnumerator Then(IEnumerator routine, System.Action done)
	{
		yield return routine;
		done();
	}

	static Transform Area(int area) { return Transform("Content/Areas/Root/Story_01/Area_List/Story_01_Area_0" + area); }

	static Transform Transform(string path) { GameObject go = GameObject.Find(path); return go == null ? null : go.transform; }

	static bool Marked(Transform parent, string mark) { return parent.Find(mark).GetComponent<UISprite>().enabled; }

	/// <summary>The stage's combos on its mission list: name, description and the element mark of each place of the party.</summary>
	static string[] Combos()
	{
		return Transform("Content/MissionList/ComboList/Grid").GetComponentsInChildren<ComboContentHandler>()
			.Select(c => c.comboName.text + " / " + c.comboDescription.text + " / " + string.Join(",", c.rootElementIcon.GetComponentsInChildren<UITexture>().Select(t => t.enabled ? t.mainTexture.name : "-"))).ToArray();
	}

	[Fact]
	public void TheMapShowsTheUnlockedAreasWithTheirStagesAndAStageListsItsMissions()
	{
		OpenQuest();

		Assert.Contains("sc_quest_story", Host.LevelsLoaded);
		Assert.Equal(2, Transform("Content/Areas/Root/Story_01/Area_List").childCount);
		Assert.Equal("Ashen Ridge", Text("Content/AreasPage/Label Title"));
		Assert.Equal("Choose a stage.", Text("Content/Marquee/Label"));
		Transform cleared = Area(1).Find("Stages/Button_Stage_02");
		Assert.True(cleared.gameObject.activeSelf && Marked(cleared, "Text_CLEAR!"));
		Transform current = Area(2).Find("Stages/Button_Stage_01");
		Assert.Equal("Ridge Path", current.Find("Stage_Name").GetComponent<UILabel>().text);
		Assert.True(Marked(current, "Text_NEW"));
		Assert.False(Marked(current, "Text_CLEAR!"));
		Assert.Equal("quest_icon_expup", current.GetComponentsInChildren<UISprite>().Last().spriteName);
		Assert.False(Area(2).Find("Stages/Button_Stage_02").gameObject.activeSelf);
		// a drag down the map pages back to the first area
		GameObject page = GameObject.Find("Content/AreasPage");
		UICamera.Notify(page, "OnPress", true);
		UICamera.Notify(page, "OnDrag", new Vector2(0f, 300f));
		UICamera.Notify(page, "OnPress", false);
		Assert.Equal("Verdant Plains", Text("Content/AreasPage/Label Title"));

		Tap(current.gameObject);
		Host.Frames(30);
		Transform list = Transform("Content/MissionList/Panel/Grid");
		Assert.Equal(2, list.childCount);
		Assert.Equal("Choose a mission.", Text("Content/Marquee/Label"));
		Assert.Equal("Ridge Path", Text("Content/Navigation/Label Stage"));
		MissionContentHandler next = list.GetChild(0).GetComponent<MissionContentHandler>();
		Assert.Equal(new[] { "Lava Gate", "5", "3" }, new[] { next.labelMissionName.text, next.labelStaminaCost.text, next.labelBattleRound.text });
		Assert.True(Marked(next.transform, "Sprite_New"));
		Assert.Contains(next.GetComponentsInChildren<UISprite>(), s => s.spriteName == "quest_icon_expup");
		Assert.True(Marked(list.GetChild(1), "Sprite_Clear"));
		Assert.Equal(new[] { "Twin Flames / Two fire units lead: attack up / ico_element_1,ico_element_1,-,-,-,-", "Tide and Gale / Water, wind and earth: defense up / ico_element_2,-,ico_element_3,ico_element_4,-,-" }, Combos());
	}

	[Fact]
	public void OpeningTheMapPlaysTheCurrentStagesScenarioAndMarksItRead()
	{
		OpenQuest();

		GameObject scenario = GameObject.Find("Content/Scenario/ScenarioContent");
		string[] asked = Server.Requests.Where(r => r.Path == "scenario/quest").Select(r => r.Form["mission_id"] + r.Form["scenario_timing"]).ToArray();
		Assert.Equal(new[] { "1z", "2a" }, asked);
		Assert.Equal("The ridge is burning.", Text("Content/Scenario/ScenarioContent/Dialog"));
		Assert.Equal("Momona", Text("Content/Scenario/ScenarioContent/Name"));
		Assert.Equal("momona_normal", GameObject.Find("Content/Scenario/ScenarioContent/Performer").GetComponent<UITexture>().mainTexture.name);
		for (int line = 1; line < 4; line++)
		{
			Tap(GameObject.Find("Content/Scenario/ScenarioContent/TouchArea"));
			Host.Frames(5);
		}
		Assert.Equal("Let us go on.", Text("Content/Scenario/ScenarioContent/Dialog"));
		Tap(GameObject.Find("Content/Scenario/ScenarioContent/TouchArea"));
		Host.Frames(5);
		Assert.False(scenario.activeSelf);
		Assert.Contains("\"01020101\":{\"z\":1}", PlayerPrefs.GetString("ScenarioKey"));
		Assert.Contains("\"01020102\":{\"a\":1}", PlayerPrefs.GetString("ScenarioKey"));
	}

	[Fact]
	public void AMissionStartsWithTheChosenSupporterAndPartyAndGoesToTheBattle()
	{
		Server.Answer("unit/show", SupporterUnits);
		OpenQuest();
		ChooseMission(0);
		RunUntil(() => Supporters().Length == 3, "the supporters show");
		Assert.Equal("Choose a supporter.", Text("Content/Marquee/Label"));

		ChooseSupporter("Kai");
		Assert.Equal("Party 1", Text("Content/BattleCheck/Parties/1/Label Party"));
		Assert.Equal("Only a friend's leader skill works.", Text("Content/BattleCheck/Parties/1/Label Friend Skill Description"));
		Tap(GameObject.Find("Content/BattleCheck/Parties/1/BtnBattleStart"));
		RunUntil(() => Host.LevelsLoaded.Contains("sc_battle_quest"), "the battle loads");

		GameServerStandIn.Request start = Server.Requests.Single(r => r.Path == "member/quest/mission_start");
		Assert.Equal(new[] { "1", "2", "1", "2", "1", "803" }, new[] { "story_id", "area_id", "stage_id", "mission_id", "party_slot", "supporter_unit_id" }.Select(f => start.Form[f]));
		// the mission started is the furthest: the tenth stage of the area before it is no longer new
		Assert.False(QuestStoryProcess.IsNewMission(1, 1, 10, 1));
		Assert.Equal(7001, CommData.MissionStart.item.member_quest_mission_battle_log_id);
		Assert.Equal("2003", CommData.MissionStart.supporter.member_id);
		Assert.Equal(1205, CommData.MemberMe.item.coin);
	}

	[Fact]
	public void TooLittleStaminaOffersARecoveryOrWithoutCrystalsTheCrystalShop()
	{
		string me = ServerData("member/me");
		Server.Answer("member/me", me.Replace("2014-01-01 00:00:00\",\"member_exp", System.DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss") + "\",\"member_exp"));
		OpenQuest();
		Assert.Equal(3, CommData.MemberMe.item.current_stamina);

		// the stage's next mission costs 5
		Tap(Area(2).Find("Stages/Button_Stage_01").gameObject);
		Host.Frames(30);
		Tap(Transform("Content/MissionList/Panel/Grid").GetChild(0).gameObject);
		RunUntil(() => Box() != null, "the stamina box");
		Assert.Equal("Not enough stamina", Box().labelTitle.text);
		Assert.Equal("Recover your stamina with a crystal?", Box().GetComponentInChildren<MessageBox.SpriteLayout>().contentLabel.text);
		Assert.NotNull(GameObject.Find("ShoppingMall").GetComponent<Mall.StaminaRecovery>());
		while (Box() != null)
		{
			Tap(Box().cancleButton.gameObject);
			Host.Frames(60);
		}

		CommCtrl.memberMe.diamond = 0;
		Tap(Transform("Content/MissionList/Panel/Grid").GetChild(0).gameObject);
		RunUntil(() => Box() != null, "the stamina box");
		Assert.EndsWith("You have no crystals.", Box().GetComponentInChildren<MessageBox.SpriteLayout>().contentLabel.text);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.Contains("sc_crystal_shop"), "the crystal shop loads");
		Assert.DoesNotContain("member/supporters", Paths());
	}

	[Fact]
	public void SupportersShowFriendsFirstThenByLevelAndTheFilterKeepsAnElement()
	{
		Server.Answer("unit/show", SupporterUnits);
		OpenQuest();
		ChooseMission(0);
		RunUntil(() => Supporters().Length == 3, "the supporters show");
		Host.Frames(2);
		Assert.Equal(new[] { "Lio", "Kai", "Mira" }, Supporters());
		// the filter's icon and the sort's label show the choice; the chosen filter can't be pressed again
		Assert.Equal(new[] { "ico_element_all", "Level", "BtnFilterNone" }, new[] { Find("Content/Supporter/BtnFilterAndSort").GetComponent<UISprite>().spriteName, Text("Content/Supporter/BtnFilterAndSort/Label Sort"), Unpressable("Content/Supporter/Filter") });
		Transform lio = Transform("Content/Supporter/Camera/List").GetComponentsInChildren<SupporterContentHandler>().First().transform;
		// a friend's choice brings more coins and their leader skill works
		Assert.Equal(new[] { "10", "Fire units attack up" }, new[] { lio.Find("Label Coin").GetComponent<UILabel>().text, lio.Find("Label Skill Description").GetComponent<UILabel>().text });

		foreach (string[] filter in new[] { new[] { "Water", "Mira", "2" }, new[] { "Flame", "Lio,Kai", "1" }, new[] { "None", "Lio,Kai,Mira", "all" } })
		{
			Tap(GameObject.Find("Content/Supporter/Filter/BtnFilter" + filter[0]));
			Tap(GameObject.Find("Content/Supporter/Filter/BtnConfirm"));
			Host.Frames(2);
			Assert.Equal(filter[1], string.Join(",", Supporters()));
			Assert.Equal("BtnFilter" + filter[0], Unpressable("Content/Supporter/Filter"));
			Assert.Equal("ico_element_" + filter[2], Find("Content/Supporter/BtnFilterAndSort").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void TheOpenEventsListTheirMissionsAndOneStartsWithASupporterAndAParty()
	{
		Server.Answer("unit/show", SupporterUnits);
		OpenQuest();
		Tap(GameObject.Find("Content/Navigation/BtnEvent"));
		RunUntil(() => GameObject.Find("Content/Events/Grid") != null && GameObject.Find("Content/Events/Grid").transform.childCount > 0, "the events show");
		Host.Frames(5);

		// of four events, the ended one and the one to come are not listed
		Transform events = Transform("Content/Events/Grid");
		Assert.Equal(new[] { "event_101", "event_102" }, events.Cast<Transform>().Select(e => e.GetComponent<UITexture>().mainTexture.name));
		Tap(events.GetChild(0).gameObject);
		RunUntil(() => Transform("Content/MissionList/Grid").childCount == 2, "the event's missions show");
		Host.Frames(5);
		Transform missions = Transform("Content/MissionList/Grid");
		Assert.Equal(new[] { "Moon Wolves", "3" }, new[] { Text("Content/MissionList/Grid/0_mission/Label Name"), Text("Content/MissionList/Grid/0_mission/Label Stamina") });
		// a mission that costs more than the player's most stamina cannot be chosen
		Assert.False(missions.Find("1_mission").GetComponent<Collider>().enabled);
		Assert.Equal(new[] { "Night Pack / Three wind units: speed up / ico_element_3,ico_element_3,ico_element_3,-,-,-", "Moon Shadow / A dark unit leads: attack up / ico_element_6,-,-,-,-,-" }, Combos());

		Tap(missions.Find("0_mission").gameObject);
		RunUntil(() => Supporters().Length == 3, "the supporters show");
		ChooseSupporter("Lio");
		Tap(GameObject.Find("Content/BattleCheck/Parties/1/BtnBattleStart"));
		RunUntil(() => Host.LevelsLoaded.Contains("sc_battle_quest"), "the battle loads");

		GameServerStandIn.Request start = Server.Requests.Single(r => r.Path == "member/event_quest/mission_start");
		Assert.Equal(new[] { "11", "101", "1", "801" }, new[] { "event_quest_id", "stage_id", "mission_id", "supporter_unit_id" }.Select(f => start.Form[f]));
		Assert.Equal(9001, CommData.MissionStart.item.member_event_quest_mission_battle_log_id);

		ReportSuccess(9001, true);
		Assert.Equal("9001", Server.Requests.Single(r => r.Path == "member/event_quest/mission_success").Form["member_event_quest_mission_battle_log_id"]);
	}

	[Fact]
	public void AfterTheBattleTheResultIsReportedAndTheMapShowsTheProgressAndItsScenario()
	{
		Server.Answer("unit/show", SupporterUnits);
		OpenQuest();
		ChooseMission(0);
		RunUntil(() => Supporters().Length == 3, "the supporters show");
		ChooseSupporter("Kai");
		Tap(GameObject.Find("Content/BattleCheck/Parties/1/BtnBattleStart"));
		RunUntil(() => Host.LevelsLoaded.Contains("sc_battle_quest"), "the battle loads");

		// the battle is won; the server moves the progress on to the stage's third mission
		Server.Answer("member/quest/all_process", "{\"error\":0,\"data\":{\"items\":[{\"current_mission_id\":3,\"area_id\":2,\"on_story_clear\":0,\"stage_id\":1}]}}");
		ReportSuccess(CommData.MissionStart.item.member_quest_mission_battle_log_id, false);
		Assert.Equal("7001", Server.Requests.Single(r => r.Path == "member/quest/mission_success").Form["member_quest_mission_battle_log_id"]);
		Assert.Equal(2, Paths().Count(p => p == "member/quest/all_process"));
		Assert.Equal(3, CommData.StoryProcess.items[0].current_mission_id);

		// the result screen's close takes the player back to the map: the third mission is there, and its scenario
		// plays though the mission list was sorted when the stage was opened
		MessageManager.Send("Scene.Change", "sc_quest_story");
		RunUntil(() => Area(2) != null, "the map shows again");
		Host.Frames(30);
		Assert.Equal("3a", Server.Requests.Where(r => r.Path == "scenario/quest").Select(r => r.Form["mission_id"] + r.Form["scenario_timing"]).Last());
		Tap(Area(2).Find("Stages/Button_Stage_01").gameObject);
		Host.Frames(30);
		Assert.Equal("Fire Drake", Transform("Content/MissionList/Panel/Grid").GetChild(0).GetComponent<MissionContentHandler>().labelMissionName.text);
	}

	[Fact]
	public void AGivenUpMissionIsReportedInTheStoryOrTheEventFormAndARefusalShowsTheServersReason()
	{
		StoreLogin("token-1");
		Velnelix.ServerAccess.APIMissionFail fail = Make("Battle").AddComponent<Velnelix.ServerAccess.APIMissionFail>();
		System.Func<Velnelix.ServerAccess.APIMissionFail.ParamMissionFail, GameServerStandIn.Request> giveUp = param =>
		{
			bool done = false;
			fail.StartCoroutine(Then(fail.MissionRetry(param), () => done = true));
			RunUntil(() => done, "the result is sent");
			return Server.Requests.Last();
		};

		GameServerStandIn.Request story = giveUp(new Velnelix.ServerAccess.APIMissionFail.ParamMissionFail { member_quest_mission_battle_log_id = 7001 });
		Assert.Equal(new[] { "member/quest/mission_fail", "7001" }, new[] { story.Path, story.Form["member_quest_mission_battle_log_id"] });
		Assert.True(fail.succeeded);
		GameServerStandIn.Request eventForm = giveUp(new Velnelix.ServerAccess.APIMissionFail.ParamMissionFail { member_event_quest_mission_battle_log_id = 9001, diamond = 1 });
		Assert.Equal(new[] { "member/event_quest/mission_fail", "9001", "1" }, new[] { eventForm.Path, eventForm.Form["member_event_quest_mission_battle_log_id"], eventForm.Form["diamond"] });

		Server.Answer("member/quest/mission_fail", "{\"error\":1,\"error_code\":\"battle_log_not_found\"}");
		giveUp(new Velnelix.ServerAccess.APIMissionFail.ParamMissionFail { member_quest_mission_battle_log_id = 7002 });
		Assert.False(fail.succeeded);
		RunUntil(() => Box() != null, "the server's reason shows");
		Assert.Equal("battle_log_not_found", Box().GetComponentInChildren<MessageBox.Normal>().contentLabel.text);
	}
}
