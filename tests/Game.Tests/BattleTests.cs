using System.Linq;
using Pelsaza.Battle;
using UnityEngine;
using Velnelix.RequestParameter.QuestStory;
using Velnelix.ServerAccess;
using Velnelix.ServerResponse;
using Xunit;

/// <summary>The quest battle: the tutorial battle of the first launch, turns, skills, fever, waves, win and lose.</summary>
public class BattleTests : GameTest
{
	/// <summary>The download check fetches the master data (the effects) and the bundles as on the first launch; the
	/// level after them is not made.</summary>
	static void DownloadMasters()
	{
		StoreLogin("token-1");
		PlayerPrefs.SetString("RegisterFlowManager_Finish", string.Empty);
		PlayerPrefs.SetInt("IsTutorialEnd", 1);
		Host.BuildScene = level => { if (level == "sc_download") Scenes.Download(); };
		Scenes.CheckDownload();
		RunUntil(() => Host.LevelsLoaded.Any(l => l != "sc_download"), "the download check is done");
		Host.LevelsLoaded.Clear();
		Host.BuildScene = Scenes.Build;
	}

	/// <summary>The bundles the game asked for, in order (the server lists none, so each is logged as missing).</summary>
	static string[] BundlesAsked(string path)
	{
		return Host.Logs.Where(l => l.Contains("Missing bundle version : " + path + " , ")).Select(l => l.Substring(l.LastIndexOf(", ") + 2)).Distinct().ToArray();
	}

	/// <summary>A returning player at home starts the quest's mission with the game's mission start request; the
	/// battle loads and waits for the first turn.</summary>
	static BattleManager StartQuest()
	{
		VELNELIX.GAME.isFinishedTutorial = true;
		LandHome();
		new GameObject("APIMissionStart").AddComponent<APIMissionStart>();
		return StartMission();
	}

	/// <summary>The mission start request from where the player is; the battle loads and waits for the first turn.</summary>
	static BattleManager StartMission()
	{
		DataSupporters.Supporter supporter = new DataSupporters.Supporter { member_unit_id = "777", member_id = "2002" };
		MessageManager.Instance.SendToListeners(new ObjectMessage("QuestStory.MissionStart", new ParamMissionStart { party_slot = 1, story_id = 1, area_id = 2, stage_id = 3, mission_id = 4, supporter = supporter }));
		RunUntil(() => Find("Battle/Fight Button") != null, "the battle is ready");
		// the draws from here on do not hang on how fast the server answered before
		UnityEngine.Random.seed = 1;
		return Object.FindObjectOfType<BattleManager>();
	}

	static string Dialog() { GameObject go = Find("Battle/Tutorial/Dialog/Label"); return go == null ? null : go.GetComponent<UILabel>().text; }

	static void WaitDialog(string step) { RunUntil(() => Dialog() == Localization.instance.Get("battle_tutorial_" + step), "the tutorial says " + step); }

	/// <summary>Taps the fight button once it shows (the turn is ready).</summary>
	static void Fight()
	{
		RunUntil(() => Find("Battle/Fight Button") != null, "the fight button shows");
		Tap(Find("Battle/Fight Button"));
		RunUntil(() => Find("Battle/Fight Button") == null, "the turn starts");
	}

	/// <summary>Gives the battle up from its menu and waits for the top page.</summary>
	static void GiveUp()
	{
		Tap(Find("Battle/System UI/Menu/Menu Button"));
		Tap(Find("Battle/System UI/Menu/Menu Container/Give Up"));
		RunUntil(() => Box() != null, "the give up box");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_top", "the top page loads");
	}

	/// <summary>Fights turn after turn until the condition holds, then waits for the next turn.</summary>
	static void FightUntil(System.Func<bool> condition, string what)
	{
		for (int turn = 0; turn < 10 && !condition(); turn++)
		{
			Fight();
			RunUntil(() => Find("Battle/Fight Button") != null, "the turn ends");
		}
		Assert.True(condition(), what);
	}

	[Fact]
	public void TheTutorialBattleRunsItsStepsThenTheTutorialEndsAtHome()
	{
		DownloadMasters();
		PlayerPrefs.SetString(LocalStorage<DataRegister>.StorageKey, "{\"item\":{\"member_name\":\"Hero\"}}");
		Application.LoadLevel("sc_battle_quest");
		Host.Frame();
		RunUntil(() => Find("Battle/Fight Button") != null, "the fight button shows");
		Assert.Equal("1. Attack and elements", Text("Battle/Waves/Wave View/Label"));

		Tap(Find("Battle/Fight Button"));
		WaitDialog("Turn_1_Step_3");
		WaitDialog("Turn_1_Step_4");
		WaitDialog("Turn_1_Step_6");
		Tap(Find("Battle/System UI/Menu/Help/Background"));
		WaitDialog("Turn_1_Step_10");
		Fight();
		WaitDialog("Turn_2_Step_7");
		WaitDialog("Turn_2_Step_8");
		RunUntil(() => Find("Battle/Fever/Ready") != null && Find("Battle/Fight Button") != null, "the fever is ready");
		Tap(Find("Battle/Fever"));
		WaitDialog("Turn_3_Step_3");
		WaitDialog("Turn_4_Step_1");
		RunUntil(() => Find("Battle/Player Party/1/Unit/Effects/Skill Ready") != null && Find("Battle/Fight Button") != null, "the first unit's skill is ready");
		Tap(Find("Battle/Player Party/1/Unit/Skill"));
		WaitDialog("Turn_4_Step_3");
		Fight();
		WaitDialog("Turn_4_Step_4");
		RunUntil(() => Host.LevelsLoaded.Contains("sc_tutorial"), "the tutorial goes on after the battle");
		Assert.True(VELNELIX.GAME.isFinishedTutorial);

		// the fairy's lines after the battle, then home
		while (!Host.LevelsLoaded.Contains("sc_asset_preloader"))
		{
			RunUntil(() => Find("Tutorial/Scenario/TouchArea") != null || Host.LevelsLoaded.Contains("sc_asset_preloader"), "the tutorial's next line");
			if (Find("Tutorial/Scenario/TouchArea") != null) Tap(Find("Tutorial/Scenario/TouchArea"));
			Host.Frames(2);
		}
		RunUntil(() => Host.LevelsLoaded.Contains("sc_news"), "the home screen shows the news");
		Assert.Equal(new[] { "sc_battle_quest", "sc_tutorial", "sc_asset_preloader", "sc_common", "sc_news" }, Host.LevelsLoaded);
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialEnd"));
	}

	[Fact]
	public void AQuestsMissionStartSetsTheBackgroundTheWavesAndThePartyWithItsSupporterLeaderAndEquipmentBonus()
	{
		// the leader wears the flame sword (attack 20) and the silver ring (HP 30) of the equipment master
		string start = ServerData("member/quest/mission_start");
		Server.Answer("member/quest/mission_start", start.Replace("\"skin_code\":\"10\",", "\"skin_code\":\"10\",\"member_weapon_id\":\"701\",\"weapon_code\":\"w_fire_01\",\"member_accessory_id\":\"703\",\"accessory_code\":\"c_ring_01\","));
		BattleManager battle = StartQuest();

		Assert.Contains("member/quest/mission_start", Paths());
		Assert.Equal(new[] { "MissionBg_010203" }, BundlesAsked("missionbg"));
		Assert.Equal("1 / 2", Text("Battle/Waves/Wave View/Label"));
		// the first wave's bundles before it shows, the next wave's while it is fought
		Assert.Equal(new[] { "9101", "9102", "9103" }, BundlesAsked("units").Where(b => b.StartsWith("91")));
		Pelsaza.Battle.UnitController[] enemies = battle.enemyPartyController.unitControllers;
		Assert.Equal(new[] { "9101", "9102" }, enemies.Where(e => e.battleUnit != null).Select(e => e.battleUnit.unitId));
		Assert.NotNull(Find("Battle/Enemy Party/View/2/Unit"));
		Assert.Null(Find("Battle/Enemy Party/View/3/Unit"));

		// two units and the supporter in the last filled slot; the leader's skill raises the party's attack, the
		// supporter who is not a friend adds none; the leader's equipment adds to its own attack and HP
		Pelsaza.Battle.UnitController[] party = battle.playerPartyController.unitControllers;
		Assert.Equal(new[] { "10", "20", "30" }, party.Where(u => u.battleUnit != null).Select(u => u.battleUnit.unitId));
		Assert.Equal(new[] { 84, 48, 54 }, party.Where(u => u.battleUnit != null).Select(u => u.battleUnit.attack));
		Assert.Equal(new[] { 180, 140, 130 }, party.Where(u => u.battleUnit != null).Select(u => u.battleUnit.hp));
		Assert.Equal("Momona", CommData.MissionStart.item.units[0].unit_name);
	}

	/// <summary>Runs frames until the condition holds, noting each frame what the label texts under the object are.</summary>
	static System.Collections.Generic.List<string> Watch(string path, System.Func<bool> until, string what)
	{
		System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
		RunUntil(() =>
		{
			GameObject go = Find(path);
			if (go != null) foreach (UILabel label in go.GetComponentsInChildren<UILabel>()) if (label.name == "UILabel" && !seen.Contains(label.text)) seen.Add(label.text);
			return until();
		}, what);
		return seen;
	}

	[Fact]
	public void ATurnActsInSpeedOrderHitsTheTappedEnemyShowsTheDamageAndFellsIt()
	{
		BattleManager battle = StartQuest();
		Pelsaza.Battle.UnitController bat = battle.enemyPartyController.unitControllers[1];
		Pelsaza.Battle.UnitController[] party = battle.playerPartyController.unitControllers;

		Tap(Find("Battle/Enemy Party/View/2/Unit/Focus"));
		Assert.True(Find("Battle/Enemy Party/View/2/Unit/Focus/Icon") != null);
		Assert.Same(bat, battle.playerPartyController.focusTarget);

		Tap(Find("Battle/Fight Button"));
		Assert.Null(Find("Battle/Fight Button"));
		// the bat is the fastest: a unit of the party is hit before any enemy
		RunUntil(() => party.Any(u => u.battleUnit != null && u.battleUnit.hp < u.battleUnit.maxHp), "the bat attacks first");
		Assert.Equal(120 + 80, battle.enemyPartyController.unitControllers.Take(2).Sum(e => e.battleUnit.hp));

		// then the supporter (wind, 54 - 5), the leader (flame against water, halved: 30 - 5), the healer (43): dead
		bool hitShown = false;
		System.Collections.Generic.List<string> numbers = Watch("Battle/Enemy Party/View/2", () => { hitShown |= Find("Battle/Enemy Party/View/2/ES_A(Clone)") != null; return Find("Battle/Fight Button") != null; }, "the turn ends");
		Assert.Equal(new[] { "49", "25", "43" }, numbers);
		Assert.True(hitShown);
		Assert.True(bat.battleUnit.isDead);
		Assert.Equal(0, bat.battleUnit.hp);
		Transform card = Find("Battle/Enemy Party/View/2/Unit").transform.Find("Unit Card");
		Assert.Equal(0f, card.Find("Health Point").GetComponent<SliderHandler>().goalValue);
		Assert.False(card.gameObject.activeSelf);
		Assert.Null(Find("Battle/Enemy Party/View/2/Unit/Focus/Icon"));
		Assert.False(battle.enemyPartyController.unitControllers[0].battleUnit.isDead);
	}

	[Fact]
	public void AReadyUnitsSkillIsQueuedByATapAndRunsALongPressShowsItsInfo()
	{
		BattleManager battle = StartQuest();
		Pelsaza.Battle.UnitController leader = battle.playerPartyController.unitControllers[0];
		GameObject skill = Find("Battle/Player Party/1/Unit/Skill");
		Tap(Find("Battle/Enemy Party/View/2/Unit/Focus"));
		Fight();
		RunUntil(() => Find("Battle/Fight Button") != null, "the first turn ends");

		// not ready yet (one turn of two): the tap queues nothing
		Assert.Null(Find("Battle/Player Party/1/Unit/Effects/Skill Ready"));
		Tap(skill);
		Assert.Equal(0, Find("Battle/Skill Queue/Queue").transform.childCount);

		FightUntil(() => battle.enemyPartyController.unitControllers[0].battleUnit.unitId == "9103", "the second wave comes");
		Assert.NotNull(Find("Battle/Player Party/1/Unit/Effects/Skill Ready"));

		// a long press shows the skill's name, level and its turns left, and the release hides it without queuing
		UICamera.Notify(leader.gameObject, "OnPress", true);
		Host.Frames(40);
		Assert.Equal("Flame Burst", Text("Battle/Skill Info/Panel/Name"));
		Assert.Equal("LV. 1", Text("Battle/Skill Info/Panel/Level"));
		Assert.Equal("0", Text("Battle/Skill Info/Panel/Turn"));
		UICamera.Notify(leader.gameObject, "OnPress", false);
		Host.Frame();
		Assert.Null(Find("Battle/Skill Info/Panel"));
		Tap(skill);
		Assert.Equal(0, Find("Battle/Skill Queue/Queue").transform.childCount);

		Tap(skill);
		Assert.Equal(1, Find("Battle/Skill Queue/Queue").transform.childCount);
		Assert.Null(Find("Battle/Player Party/1/Unit/Effects/Skill Ready"));
		Fight();
		// three times the leader's attack (60) on the troll, less half its defense
		System.Collections.Generic.List<string> numbers = Watch("Battle/Enemy Party/View/1", () => Find("Battle/Fight Button") != null, "the turn ends");
		Assert.Contains("170", numbers);
		Assert.Equal("Flame Burst", battle.playerPartyController.skillCutSceneController.skillName.text);
		Assert.Equal(0, Find("Battle/Skill Queue/Queue").transform.childCount);
	}

	static int SlotElement(int slot)
	{
		Pelsaza.Battle.UnitController unit = Find("Battle/Player Party/" + slot + "/Unit").GetComponent<Pelsaza.Battle.UnitView>().unitController;
		return unit == null ? -1 : unit.battleUnit.elementType;
	}

	/// <summary>Drags the unit of one slot onto the unit of another: the two change places.</summary>
	static void Drag(int from, int to)
	{
		GameObject unit = Find("Battle/Player Party/" + from + "/Unit");
		UICamera.hoveredObject = Find("Battle/Player Party/" + to + "/Unit");
		UICamera.Notify(unit, "OnDrag", new Vector2(0f, 80f));
		UICamera.Notify(unit, "OnPress", false);
		UICamera.hoveredObject = null;
		Host.Frame();
	}

	[Fact]
	public void TheFullFeverGaugeStartsTheComboAndTheDraggedOrderSetsTheFeverAttacksBonus()
	{
		BattleManager battle = StartQuest();
		Tap(Find("Battle/Enemy Party/View/2/Unit/Focus"));
		Assert.Null(Find("Battle/Fever/Ready"));
		FightUntil(() => Find("Battle/Fever/Ready") != null, "the gauge fills with the attacks");
		Assert.Equal(10, battle.playerPartyController.fever);

		Tap(Find("Battle/Fever"));
		RunUntil(() => Find("Battle/Combo/View") != null && battle.comboController.comboElementViews[0].elementType > 0, "the combo's elements show");
		Host.Frames(20);
		int[] combo = battle.comboController.comboElementViews.Where(e => e.gameObject.activeSelf).Select(e => e.elementType).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, combo.OrderBy(e => e));

		// put the units in the combo's order, one drag at a time: one unit more in place, ten percent more
		for (int slot = 1; slot <= 3; slot++)
		{
			if (SlotElement(slot) == combo[slot - 1]) continue;
			Drag(Enumerable.Range(1, 3).First(s => SlotElement(s) == combo[slot - 1]), slot);
		}
		Assert.Equal(combo, new[] { SlotElement(1), SlotElement(2), SlotElement(3) });
		Assert.Equal(new[] { 1.1f, 1.2f, 1.3f }, battle.playerPartyController.damageBonus.Select(b => (float)System.Math.Round(b, 2)));
		Assert.Equal(new[] { 0f, 0f, 0.1f }, battle.playerPartyController.healBonus);

		// the countdown runs out: the whole party attacks with the last bonus
		RunUntil(() => BattleManager.isInBattle, "the fever attack starts");
		RunUntil(() => battle.playerPartyController.unitControllers.Take(3).All(u => u.battleUnit.attackDamageBonus > 1.29f), "the bonus is given");
		RunUntil(() => Find("Battle/Fight Button") != null, "the fever attack ends");
		Assert.True(battle.playerPartyController.fever < battle.playerPartyController.feverMax);
	}

	[Fact]
	public void AFallenWaveBringsTheNextTheLastWithTheBossWarningAndItsDropIsCollected()
	{
		BattleManager battle = StartQuest();
		Assert.Equal("1 / 2", Text("Battle/Waves/Wave View/Label"));
		bool warned = false;
		for (int turn = 0; turn < 10 && battle.enemyPartyController.unitControllers[0].battleUnit.unitId != "9103"; turn++)
		{
			Fight();
			RunUntil(() => { warned |= Find("Battle/Waves/Boss Warning") != null; return Find("Battle/Fight Button") != null; }, "the turn ends");
		}
		Assert.True(warned);
		Assert.Equal("2 / 2", Text("Battle/Waves/Wave View/Label"));
		Assert.Null(Find("Battle/Enemy Party/View/2/Unit"));
		Assert.Empty(battle.enemyPartyController.menuView.battleRewards);

		// the troll drops a crystal of its rarity into the reward preview
		for (int turn = 0; turn < 10 && !battle.enemyPartyController.unitControllers[0].battleUnit.isDead; turn++)
		{
			Fight();
			RunUntil(() => Find("Battle/Fight Button") != null || battle.enemyPartyController.unitControllers[0].battleUnit.isDead, "the turn ends");
		}
		RunUntil(() => battle.enemyPartyController.menuView.battleRewards.Count == 1, "the drop is collected");
		Assert.Equal("crystal_3", battle.enemyPartyController.menuView.battleRewards[0].name);
		Assert.Equal("crystal_3", Find("Battle/System UI/Menu").transform.Find("Reward Preview Container/Rewards/0/Icon").GetComponent<SpriteRenderer>().sprite.name);
	}

	/// <summary>A mission whose one enemy fells the party in its first strike.</summary>
	const string LostMission = "{\"error\":0,\"data\":{\"item\":{\"member_quest_mission_battle_log_id\":502,\"mission_name\":\"Giant's Lair\",\"enemy_patterns\":[[{\"unit\":{\"unit_id\":\"9201\",\"skin_code\":\"9201\",\"element_type\":5,\"hp\":9999,\"max_hp\":9999,\"attack\":9999,\"defense\":0,\"speed\":99,\"size\":1},\"has_reward\":0}]],\"units\":[{\"unit_id\":\"10\",\"skin_code\":\"10\",\"element_type\":1,\"hp\":150,\"max_hp\":150,\"attack\":50,\"defense\":20,\"speed\":20}],\"supporter_unit\":null}}}";

	static string BoxText() { return Box().GetComponentInChildren<MessageBox.Normal>().contentLabel.text; }

	static void Defeated()
	{
		Fight();
		RunUntil(() => Find("Battle/System UI/Mission Fail") != null, "the mission fails");
		RunUntil(() => Box() != null && BoxText() == "Your party has fallen. Use a crystal to revive it and fight on?", "the continue box");
	}

	[Fact]
	public void AFelledPartyContinuesForACrystalWithoutOneOpensTheCrystalStoreAndGivingUpReportsTheFail()
	{
		Server.Answer("member/quest/mission_start", LostMission);
		BattleManager battle = StartQuest();
		Pelsaza.Battle.UnitController unit = battle.playerPartyController.unitControllers[0];
		CommData.MemberMe.item.diamond = 1;

		Defeated();
		Assert.True(unit.battleUnit.isDead);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Find("Battle/Fight Button") != null, "the party is revived for the next turn");
		Assert.False(unit.battleUnit.isDead);
		Assert.Equal(150, unit.battleUnit.hp);
		Assert.Equal(0, CommData.MemberMe.item.diamond);
		Assert.Equal(1, BattleManager.diamondUsedCount);

		// no crystal left: the box asks to buy some and opens the crystal store; closed, the continue box is back;
		// declined, it offers to give up
		Defeated();
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() != null && BoxText() == "You do not have enough crystals. Buy some in the crystal shop?", "the box offers the crystal shop");
		Assert.True(unit.battleUnit.isDead);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Find("Diamond Shop/BtnClose") != null, "the crystal store opens");
		Host.Frame();
		Tap(Find("Diamond Shop/BtnClose"));
		RunUntil(() => Box() != null && BoxText() == "Your party has fallen. Use a crystal to revive it and fight on?", "the continue box is back");
		Assert.Null(Find("Diamond Shop"));
		Assert.True(unit.battleUnit.isDead);
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Box() != null && BoxText() == "Give up this mission? What you found in it will be lost.", "the box offers to give up");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Paths().Contains("member/quest/mission_fail"), "the fail is reported");
		System.Collections.Generic.Dictionary<string, string> form = Server.Requests.Last(r => r.Path == "member/quest/mission_fail").Form;
		Assert.Equal(new[] { "502", "1" }, new[] { form["member_quest_mission_battle_log_id"], form["diamond"] });
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_top", "the top page loads");
	}

	[Fact]
	public void AMissionGivenUpInTheFeverLeavesTheNextWithoutIt()
	{
		StartQuest();
		Tap(Find("Battle/Enemy Party/View/2/Unit/Focus"));
		FightUntil(() => Find("Battle/Fever/Ready") != null, "the gauge fills with the attacks");
		Tap(Find("Battle/Fever"));
		RunUntil(() => BattleManager.isFeverMode, "the combo starts");
		GiveUp();
		StartMission();
		Assert.False(BattleManager.isFeverMode);
	}

	[Fact]
	public void ALeaderSkillEffectMissingFromTheMasterIsSkipped()
	{
		Server.Answer("member/quest/mission_start", ServerData("member/quest/mission_start").Replace("[\"LS_ATK_UP\"]", "[\"LS_ATK_UP\",\"LS_GONE\"]"));
		StartQuest();
		Assert.Contains("Warning: Missing effect: LS_GONE", Host.Logs);
		Fight();
	}

	[Fact]
	public void TheMenuPausesShowsHelpRewardsAndPartyAndGivesUpTheSpeedCyclesTheLogShowsAndSkipEnds()
	{
		BattleManager battle = StartQuest();
		MenuView menu = battle.systemUIController.menuView;

		Tap(Find("Battle/System UI/Menu/Menu Button"));
		Assert.Equal(0f, Time.timeScale);
		Tap(Find("Battle/System UI/Menu/Menu Container/Help"));
		Assert.NotNull(Find("Battle/System UI/Menu/Help/Element Rules"));
		Assert.NotNull(Find("Battle/System UI/Menu/Help/Abnormal Status"));
		Assert.Null(Find("Battle/System UI/Menu/Menu Container"));
		Tap(Find("Battle/System UI/Menu/Help Container/Close"));
		Assert.Null(Find("Battle/System UI/Menu/Help/Element Rules"));
		Tap(Find("Battle/System UI/Menu/Menu Container/Reward Preview"));
		Assert.NotNull(Find("Battle/System UI/Menu/Reward Preview Container/Rewards"));
		Tap(Find("Battle/System UI/Menu/Reward Preview Container/Close"));
		Tap(Find("Battle/System UI/Menu/Menu Container/Party Info"));
		Assert.Same(menu.partyInfoContainer.transform, menu.battleCheck.transform.parent);
		// the party page: the party fought with, the leader's and the supporter's icons, the supporter's skill off
		BattleCheckUnit page = menu.battleChecker.GetComponentInChildren<BattleCheckUnit>();
		Assert.Equal("Party 1", page.labelPartyName.text);
		Assert.Equal("Only a friend's leader skill works.", page.labelFriendSkillDescription.text);
		Assert.True(page.unitIconRoot.Find("0_10") != null && page.unitIconRoot.Find("5_30") != null);
		// one touch of the next button turns one page
		Tap(Find("Battle/System UI/Menu/Party Info Container/BattleCheck/BtnNext"));
		Assert.Equal(-640f, menu.battleChecker.unitListRoot.GetComponent<SpringPosition>().target.x);
		Tap(Find("Battle/System UI/Menu/Party Info Container/Close"));
		Assert.Equal(0f, Time.timeScale);
		Tap(Find("Battle/System UI/Menu/Menu Container/Close"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("Battle/System UI/Menu/Menu Container"));

		float[] speeds = new float[4];
		for (int i = 0; i < 4; i++)
		{
			Tap(Find("Battle/Speed"));
			speeds[i] = Time.timeScale;
			Assert.Equal("Speed x " + speeds[i], Text("Battle/Speed/Label"));
		}
		Assert.Equal(new[] { 1.5f, 2f, 3f, 1f }, speeds);

		Tap(Find("Battle/Log"));
		Assert.True(LogController.logView.displayLog);
		Assert.Equal(0f, Time.timeScale);
		Tap(Find("Battle/Log"));
		Assert.Equal(1f, Time.timeScale);

		// given up from the menu: the top page, nothing of the battle left, the game's time running again
		GiveUp();
		Host.Frame();
		Assert.Null(Find("Battle"));
		Assert.Equal(1f, Time.timeScale);

		// the next mission has its own field
		Assert.NotSame(battle, StartMission());
		Assert.Single(Object.FindObjectsOfType<BattleManager>());
		Tap(Find("Battle/Skip"));
		Host.Frame();
		Assert.Equal("sc_battle_reward", Host.LevelsLoaded.Last());
	}

	[Fact]
	public void DamageFollowsTheElementsTheDefenseAndTheCriticalHitRules()
	{
		DamageType type;
		// flame against wind: half again; against water: halved; against earth: as is; less half the defense
		Assert.Equal(80, VELNELIX.FORMULA.calc_damage(60f, 0, 1, 3, 20, false, out type));
		Assert.Equal(DamageType.Strong, type);
		Assert.Equal(20, VELNELIX.FORMULA.calc_damage(60f, 0, 1, 2, 20, false, out type));
		Assert.Equal(DamageType.Weak, type);
		Assert.Equal(50, VELNELIX.FORMULA.calc_damage(60f, 0, 1, 4, 20, false, out type));
		Assert.Equal(DamageType.Normal, type);
		// a skill that ignores defense, a unit's added damage, and never less than one
		Assert.Equal(90, VELNELIX.FORMULA.calc_damage(60f, 0, 1, 3, 20, true, out type));
		Assert.Equal(55, VELNELIX.FORMULA.calc_damage(60f, 5, 1, 4, 20, false, out type));
		Assert.Equal(1, VELNELIX.FORMULA.calc_damage(10f, 0, 1, 2, 400, false, out type));
		// the fever's bonus multiplies the attack before the element: 50 x 1.3 = 65, less 10
		Assert.Equal(55, VELNELIX.FORMULA.calc_damage(50 * 1.3f, 0, 6, 6, 20, false, out type));

		// a critical hit does half again; its chance is one percent plus the bonus, at most 66
		Assert.Equal(120, VELNELIX.FORMULA.calc_critical_hit_damage(80));
		int luck, hits = 0;
		for (int i = 0; i < 1000; i++) hits += VELNELIX.FORMULA.calc_is_critical_hit(500, out luck);
		Assert.InRange(hits, 560, 760);
		hits = 0;
		for (int i = 0; i < 1000; i++) hits += VELNELIX.FORMULA.calc_is_critical_hit(-1, out luck);
		Assert.Equal(0, hits);
	}

	/// <summary>A won mission: money, experience past the next level, the troll as a new unit, the stage cleared.</summary>
	const string WonMission = "{\"error\":0,\"data\":{\"item\":{\"on_stage_clear\":1,\"reward_user_exp\":40,\"reward_money\":300,\"on_member_level_up\":1,\"level_up_info\":{\"max_cost\":55,\"on_max_cost_up\":1,\"max_friend_count\":30,\"on_max_friend_count_up\":0,\"max_stamina\":22,\"on_max_stamina_up\":1},\"reward_units\":[{\"unit_id\":\"9103\",\"member_unit_id\":\"901\",\"unit_level\":1}]}}}";

	[Fact]
	public void AWonMissionCountsUpItsRewardsShowsTheNewUnitAndTheClearOffersAFriendRequestAndATapGoesBack()
	{
		Server.Answer("member/quest/mission_success", WonMission);
		StartQuest();
		string units = ServerData("member/unit/list");
		Server.Answer("member/unit/list", units.Replace("\"items\":[", "\"items\":[{\"member_unit_id\":\"901\",\"unit_id\":\"9103\",\"skin_code\":\"9103\",\"rarity\":3,\"unit_level\":1,\"unit_exp\":0,\"skill_exp\":0,\"element_type\":6,\"unit_growth_type\":1,\"cost\":5},"));
		Tap(Find("Battle/Skip"));
		RunUntil(() => Paths().Contains("member/quest/mission_success"), "the success is reported");
		Assert.Equal("sc_battle_reward", Host.LevelsLoaded.Last());
		Assert.Equal(CommData.MissionStart.item.member_quest_mission_battle_log_id.ToString(), Server.Requests.Last(r => r.Path == "member/quest/mission_success").Form["member_quest_mission_battle_log_id"]);
		Assert.Equal(CommData.MissionStart.item.mission_name, Text("BattleReward/Mission Name"));
		RunUntil(() => Paths().Contains("member/quest/all_process"), "the story's progress is fetched again");

		// the experience left to the next level counts down to the level up (level 4 at 150), then from the new level's
		System.Collections.Generic.List<string> toNext = new System.Collections.Generic.List<string>();
		bool crystalShown = false;
		RunUntil(() =>
		{
			string left = Text("BattleReward/Exp Require");
			if (toNext.LastOrDefault() != left) toNext.Add(left);
			GameObject crystal = Find("BattleReward/Units/Grid/Reward Item(Clone)/sp_crystal");
			crystalShown |= crystal != null && crystal.GetComponent<UISprite>().spriteName == "crystal03";
			return Find("BattleReward/Stage Clear") != null;
		}, "the stage clear shows");
		Assert.Equal(new[] { "300", "40" }, new[] { Text("BattleReward/Money"), Text("BattleReward/Exp") });
		Assert.Equal(new[] { "", "15", "14" }, toNext.Take(3));
		Assert.Contains("0", toNext);
		Assert.Equal("66", toNext.Last());
		Assert.True(crystalShown);
		Assert.Null(Find("BattleReward/Units/Grid/Reward Item(Clone)/sp_crystal"));
		Assert.Equal("9103", Find("BattleReward/Units/Grid/Reward Item(Clone)/Unit Icon").GetComponent<UnitIconHandler>().unitId);

		// the supporter is not a friend: a request is offered, and sent when confirmed
		RunUntil(() => Box() != null, "the friend request box");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Paths().Contains("member/friend_relation/ask_friendship"), "the friend request is sent");
		Host.Frames(120);
		Tap(Find("BattleReward/TapArea"));
		RunUntil(() => Host.LevelsLoaded.Last() == "sc_quest_story", "the quest loads again");
		Host.Frame();
		Assert.Null(Find("BattleReward"));
	}

	[Fact]
	public void ASkillsBuffLastsTheTurnItIsCastAndTheNextThenFallsOff()
	{
		BattleManager battle = StartQuest();
		Pelsaza.Battle.UnitController[] party = battle.playerPartyController.unitControllers.Take(3).ToArray();
		System.Func<int[]> attacks = () => party.Select(u => u.battleUnit.attack).ToArray();
		Tap(Find("Battle/Enemy Party/View/2/Unit/Focus"));
		FightUntil(() => Find("Battle/Player Party/2/Unit/Effects/Skill Ready") != null, "the second unit's skill is ready");
		Assert.Equal(new[] { 60, 48, 54 }, attacks());

		// half as much attack again for the party, for two turns
		Tap(Find("Battle/Player Party/2/Unit/Skill"));
		FightUntil(() => attacks()[0] == 90, "the buff is cast");
		Assert.Equal(new[] { 90, 72, 81 }, attacks());
		Fight();
		RunUntil(() => Find("Battle/Fight Button") != null, "the next turn ends");
		Assert.Equal(new[] { 60, 48, 54 }, attacks());
	}

	/// <summary>A skill's bonus by its level, and effects beside damage and buffs: a heal, one over a turn, a proc that
	/// heals the party with it, a stun that impedes the attack and the skill, the removal of the stun, and a full
	/// resistance to it for a turn.</summary>
	const string MoreEffects = ",\"SK_HEAL\":{\"effect_group_id\":\"4\",\"effect_code\":\"SK_HEAL\",\"visual_effect_code\":\"MS_HH\",\"effect_data\":{\"direct_value\":{\"value\":\"40\",\"value_unit\":\"fixed\",\"value_operator\":\"+\",\"to\":\"target\",\"to_field\":\"hp\",\"scope\":[{\"range\":\"self\"}]}}},"
		+ "\"SK_REGEN\":{\"effect_group_id\":\"10\",\"effect_code\":\"SK_REGEN\",\"effect_data\":{\"direct_value\":{\"value\":\"40\",\"value_unit\":\"fixed\",\"value_operator\":\"+\",\"to\":\"target\",\"to_field\":\"hp\",\"turn\":1,\"scope\":[{\"range\":\"self\"}]}}},"
		+ "\"SK_HEAL_ALL\":{\"effect_group_id\":\"5\",\"effect_code\":\"SK_HEAL_ALL\",\"effect_data\":{\"effect_proc\":{\"value\":\"SK_HEAL\",\"scope\":[{\"range\":\"party\"}]}}},"
		+ "\"SK_STUN\":{\"effect_group_id\":\"6\",\"effect_code\":\"SK_STUN\",\"effect_data\":{\"impede_action\":{\"action\":[\"attack\",\"skill\"],\"turn\":2,\"effect_group\":\"stun\",\"scope\":[{\"range\":\"enemy_single\"}]}}},"
		+ "\"SK_CLEANSE\":{\"effect_group_id\":\"7\",\"effect_code\":\"SK_CLEANSE\",\"effect_data\":{\"remove_effect\":{\"effect_group\":\"6\",\"scope\":[{\"range\":\"enemy_party\"}]}}},"
		+ "\"SK_GUARD\":{\"effect_group_id\":\"8\",\"effect_code\":\"SK_GUARD\",\"effect_data\":{\"direct_value\":{\"value\":\"100\",\"value_unit\":\"fixed\",\"value_operator\":\"+\",\"to\":\"target\",\"to_field\":\"resistances\",\"effect_group\":\"stun\",\"turn\":1,\"scope\":[{\"range\":\"self\"}]}}},"
		+ "\"SK_HEAL_LOW\":{\"effect_group_id\":\"9\",\"effect_code\":\"SK_HEAL_LOW\",\"effect_data\":{\"effect_proc\":{\"value\":\"SK_HEAL\",\"scope\":[{\"range\":\"party\",\"field\":\"hp\",\"comparator\":\"<\",\"value\":[\"110\"],\"value_unit\":\"fixed\"}]}}}";

	[Fact]
	public void HealsCapAtFullAProcRunsItsEffectOnItsScopeAStunImpedesTillRemovedAndAFullResistanceStopsIt()
	{
		string effects = ServerData("skill/all_effects").Replace("\"value\":\"300\",", "\"value\":\"300\",\"level_bonus\":{\"target\":\"value\",\"coefficient\":\"0.1\"},");
		Server.Answer("skill/all_effects", effects.Substring(0, effects.LastIndexOf("}}}")) + MoreEffects + "}}}");
		Server.Answer("member/quest/mission_start", ServerData("member/quest/mission_start").Replace("\"skill_level\":1,\"skill_code\":\"s10\"", "\"skill_level\":6,\"skill_code\":\"s10\"").Replace("[\"SK_ATK_BUFF\"]", "[\"SK_FIRE_ALL\"]"));
		BattleManager battle = StartQuest();
		Pelsaza.Battle.UnitController[] party = battle.playerPartyController.unitControllers.Take(3).ToArray();
		// one skill at skill levels 6 and 1: a tenth more for each level past the first, for the first unit alone
		Assert.Equal(new[] { "450", "300" }, party.Take(2).Select(u => u.battleUnit.skillEffects[0].effectData.value));
		Pelsaza.Battle.UnitController wolf = battle.enemyPartyController.unitControllers[0], bat = battle.enemyPartyController.unitControllers[1];
		System.Action<string, Pelsaza.Battle.UnitController[]> run = (code, targets) =>
		{
			party[0].ProxyRunEffect(CommData.EffectList[code].GetCopy(), targets);
			Host.Frames(120);
		};

		// the leader's proc, cast on the party, heals the whole party by 40 once, none past its most
		party[0].battleUnit.hp = 100;
		party[1].battleUnit.hp = 120;
		run("SK_HEAL_ALL", party);
		Assert.Equal(new[] { 140, 140, 130 }, party.Select(u => u.battleUnit.hp));
		// a proc whose scope is filtered on a value heals only those below it
		party[0].battleUnit.hp = 100;
		party[1].battleUnit.hp = 120;
		run("SK_HEAL_LOW", party);
		Assert.Equal(new[] { 140, 120, 130 }, party.Select(u => u.battleUnit.hp));
		// a heal over a turn heals at once, then goes at the turn's end
		party[2].battleUnit.hp = 80;
		run("SK_REGEN", new[] { party[2] });
		party[2].battleUnit.RunBuffEffect("turn_end");
		Assert.Equal(120, party[2].battleUnit.hp);

		// the removal on the enemies: the bat has no stun, the wolf's goes
		run("SK_STUN", new[] { wolf });
		Assert.True(wolf.battleUnit.isImpedeAttack && wolf.battleUnit.isImpedeSkill);
		run("SK_CLEANSE", new[] { bat, wolf });
		Assert.False(wolf.battleUnit.isImpedeAttack || wolf.battleUnit.isImpedeSkill);

		run("SK_GUARD", new[] { bat });
		Assert.Equal(100, bat.battleUnit.GetResistanceValue("stun"));
		run("SK_STUN", new[] { bat });
		Assert.False(bat.battleUnit.isImpedeAttack);
		// the guard lasts one turn: at the turn's end its resistance goes with it
		bat.battleUnit.RunBuffEffect("turn_end");
		Assert.Equal(0, bat.battleUnit.GetResistanceValue("stun"));
	}
}
