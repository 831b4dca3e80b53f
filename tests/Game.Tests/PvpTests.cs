using System;
using System.Linq;
using Pelsaza.Battle;
using UnityEngine;
using Xunit;

/// <summary>The Battle Tower: the entrance, the tickets, the fight and its replay, the result, the honor list and
/// the rankings, each reached from the home screen.</summary>
public class PvpTests : GameTest
{
	/// <summary>The player at level 5 (216 exp), with the tickets that came back since pvpAt.</summary>
	static string Me(string pvpAt, int diamond = 50)
	{
		return "{\"error\":0,\"data\":{\"item\":{\"member_id\":1001,\"diamond\":" + diamond + ",\"coin\":1200,\"money\":30000,\"party_slot\":\"1\",\"max_unit_count\":100,\"max_stamina\":20,\"stamina_at\":\"2014-01-01 00:00:00\",\"member_exp\":216,\"pvp_at\":\"" + pvpAt + "\"}}}";
	}

	static string Ago(int minutes) { return DateTime.Now.AddMinutes(-minutes).ToString("yyyy-MM-dd HH:mm:ss"); }

	/// <summary>Ten parties, led in turn by three units.</summary>
	static void AnswerParties()
	{
		string[] leaders = { "501", "502", "503" };
		string parties = string.Join(",", Enumerable.Range(1, 10).Select(i => "{\"party_slot\":\"" + i + "\",\"party_name\":\"Party " + i + "\",\"member_unit_1_id\":\"" + leaders[(i - 1) % 3] + "\",\"member_unit_2_id\":\"" + leaders[i % 3] + "\",\"member_unit_3_id\":\"0\",\"member_unit_4_id\":\"0\",\"member_unit_5_id\":\"0\"}"));
		Server.Answer("member/party/list", "{\"error\":0,\"data\":{\"items\":[" + parties + "]}}");
		string units = string.Join(",", Enumerable.Range(0, 3).Select(i => "{\"member_unit_id\":\"" + (501 + i) + "\",\"unit_id\":\"" + (10 + i) + "\",\"unit_name\":\"" + new[] { "Momona", "Rin", "Sora" }[i] + "\",\"leader_skill_code\":\"l" + (10 + i) + "\",\"rarity\":3,\"unit_level\":" + (i + 1) + ",\"element_type\":1,\"cost\":5}"));
		Server.Answer("member/unit/list", "{\"error\":0,\"data\":{\"items\":[" + units + "]}}");
	}

	/// <summary>A logged-in player through the download check (the master data) and the preloader to the top page.</summary>
	static void LandTop(string me)
	{
		Server.Answer("member/me", me);
		AnswerParties();
		LandHome();
		GoTo("Content/BtnClose", "sc_top");
	}

	/// <summary>The Battle Tower button, centered by a swipe, then touched.</summary>
	static void TapTower()
	{
		GameObject tower = GameObject.Find("Content/TopScroll/Grid/BtnBattleTower");
		Swipe(tower, -300f);
		Tap(tower);
	}

	static void EnterTower()
	{
		TapTower();
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_battle_pvp_entrance", "the entrance loads");
		Host.Frames(5);
	}

	static float ContentX(string path) { return GameObject.Find(path).transform.localPosition.x; }

	/// <summary>The player's PvP standing: 150 battle points (rank 2, "Fighter"), 7 won, 3 lost.</summary>
	const string Profile = "{\"error\":0,\"data\":{\"item\":{\"member\":{\"member_id\":\"1001\",\"member_name\":\"Aria\",\"pvp_exp\":150,\"pvp_won_count\":7,\"pvp_lost_count\":3,\"honor_level\":\"2\",\"highest_honor_level\":\"2\",\"shop_element_type\":\"0\",\"shop_type\":\"0\"},\"guild\":{}}}}";

	[Fact]
	public void EntranceShowsTheStandingAndThePartiesOneByOneAsThePlayerSwipes()
	{
		Server.Answer("user/my/profile/show", Profile);
		LandTop(Me(Ago(100)));
		EnterTower();

		Assert.Equal("Fighter", Text("Content/Member Info/Honor Name/Label Value"));
		Assert.Equal("7 won 3 lost", Text("Content/Member Info/Record/Label Value"));
		Assert.Equal("50PT", Text("Content/Member Info/Pvp Exp/Label Value"));
		Assert.Equal("150PT to the next rank", Text("Content/Member Info/Label Up To Rank Up"));
		Assert.Equal(0.25f, GameObject.Find("Content/Member Info/Slider Pvp Exp").GetComponent<UISlider>().value);
		Assert.Equal("Party - 1", Text("Content/Party/Label Party Index"));
		Assert.Equal("Party 1", Text("Content/Party/Label Party Name"));
		Assert.Equal("Flame Oath", Text("Content/Party/Label Leader Skill Name"));
		Assert.Equal("Fire units attack up", Text("Content/Party/Label Leader Skill Desc"));
		Transform icons = GameObject.Find("Content/Party/Party List/0/Unit Icon List").transform;
		RunUntil(() => icons.childCount == 5, "the party's icons show");
		Assert.Equal(new[] { "00:10", "01:11", "02:", "03:", "04:" }, icons.Cast<Transform>().Select(t => t.name + ":" + t.GetComponent<UnitIconHandler>().unitId).OrderBy(n => n));

		Tap(GameObject.Find("Content/Party/Arrow Right"));
		RunUntil(() => Text("Content/Party/Label Party Index") == "Party - 2", "the next party shows", 120);
		Assert.Equal("Party 2", Text("Content/Party/Label Party Name"));
		Assert.Equal("Tide", Text("Content/Party/Label Leader Skill Name"));
		Host.Frames(30);
		Tap(GameObject.Find("Content/Party/Arrow Left"));
		Host.Frames(30);
		Tap(GameObject.Find("Content/Party/Arrow Left"));
		RunUntil(() => Text("Content/Party/Label Party Index") == "Party - 10", "the parties wrap round to the last", 120);
	}

	static void RefreshMe(string me)
	{
		Server.Answer("member/me", me);
		Task task = Task.RefreshMemberMe.GetComponent<Task>();
		task.StartCoroutine(task.execute());
		RunUntil(() => task.isComplete, "the player's data is fetched again");
	}

	static void Confirm()
	{
		RunUntil(() => Box() != null && Box().confirmButton.gameObject.activeInHierarchy, "a box asks");
		Host.Frames(30);
		Tap(Box().confirmButton.gameObject);
		Host.Frames(60);
	}

	/// <summary>The top bar's ticket marks, full or empty.</summary>
	static string[] Tickets() { return GameObject.Find("CommonUI/TopUI/PvpTickets").GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToArray(); }

	[Fact]
	public void WithoutATicketThePlayerRecoversThemForCrystalsOrIsOfferedTheCrystalShop()
	{
		LandTop(Me(Ago(10), 0));
		Assert.Equal(new[] { "ico_ticket_empty", "ico_ticket_empty", "ico_ticket_empty" }, Tickets());
		TapTower();
		Confirm();
		RunUntil(() => GameObject.Find("Diamond Shop") != null, "the crystal store opens");
		Assert.DoesNotContain("diamond_shop/recover_pvp_tickets", Paths());

		RefreshMe(Me(Ago(10), 1));
		TapTower();
		Confirm();
		Confirm();
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_battle_pvp_entrance", "the entrance loads");
		Assert.Contains("diamond_shop/recover_pvp_tickets", Paths());
		Assert.Equal(3, MemberMe.instance.pvpTicketCount);
		Assert.Equal("49", GameObject.Find("CommonUI/TopUI/Label Crystal").GetComponent<UILabel>().text);
		Assert.Equal(new[] { "ico_ticket_full", "ico_ticket_full", "ico_ticket_full" }, Tickets());
	}

	[Fact]
	public void ConfirmingFightsWithTheChosenPartyRefreshesThePlayerAndLoadsTheBattle()
	{
		LandTop(Me(Ago(100)));
		EnterTower();
		Tap(GameObject.Find("Content/Party/Arrow Right"));
		RunUntil(() => Text("Content/Party/Label Party Index") == "Party - 2", "the next party shows", 120);
		int profiles = Paths().Count(p => p == "user/my/profile/show");

		Tap(GameObject.Find("Content/Party/BtnConfirm"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_pvp_battle", "the battle loads");
		Assert.Equal("2", Server.Requests.Single(r => r.Path == "member/pvp/fight").Form["party_slot"]);
		Assert.Equal(profiles + 1, Paths().Count(p => p == "user/my/profile/show"));
		Assert.Contains("member/me", Paths().SkipWhile(p => p != "member/pvp/fight"));
		Assert.Equal("Borin", CommData.BattlePVP.item.rival_info.member_name);
	}

	[Fact]
	public void ThePartySelectMessageFightsWithTheSlotItCarries()
	{
		LandTop(Me(Ago(100)));
		EnterTower();
		MessageManager.Instance.SendToListeners(new ObjectMessage("BattlePvp.PvpPartySelect", new Velnelix.ServerAccess.APIBattlePvp.MessagePack { party_slot = 3 }));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_pvp_battle", "the battle loads");
		Assert.Equal("3", Server.Requests.Single(r => r.Path == "member/pvp/fight").Form["party_slot"]);
	}

	/// <summary>From the top page into the battle with the first party.</summary>
	static void Fight()
	{
		if (Host.LevelsLoaded.LastOrDefault() != "sc_battle_pvp_entrance") EnterTower();
		Tap(GameObject.Find("Content/Party/BtnConfirm"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_pvp_battle", "the battle loads");
		Host.Frame();
	}

	/// <summary>The stand-in's fight record with one thing changed.</summary>
	static void AnswerFight(string from, string to) { Server.Answer("member/pvp/fight", ServerData("member/pvp/fight").Replace(from, to)); }

	/// <summary>The last number the unit took (its pop-up hides when played).</summary>
	static string Damage(string party, int slot) { return GameObject.Find("Content/" + party + " Party View").transform.Find(slot + "/Unit/Action/Damage Value/Label Value").GetComponent<UILabel>().text; }

	[Fact]
	public void ReplayIntroducesBothPartiesPlaysTheLogAndShowsTheResult()
	{
		// the rival's second unit (the only earth one) is a rainbow one, an element without a hit effect
		AnswerFight("\"element_type\":4", "\"element_type\":5");
		LandTop(Me(Ago(100)));
		Fight();

		Assert.Equal("Aria", Text("Content/Party Info/Player/Label Name"));
		Assert.Equal("Borin", Text("Content/Party Info/Rival/Label Name"));
		Assert.Equal("Knight", Text("Content/Party Info/Rival/Label Honor"));
		Assert.Equal("12W 4L", Text("Content/Party Info/Rival/Label Record"));
		Assert.Equal(new[] { "10", "11", "", "", "" }, Enumerable.Range(1, 5).Select(i => GameObject.Find("Content/Player Party View/" + i + "/Unit").GetComponent<PlayerUnitView>().labelUnitId.text));
		RunUntil(() => GameObject.Find("Content/BtnSkip") != null, "the intro closes");
		Assert.False(Shown("Content/Party Info"));

		// the log plays turn by turn, each turn's frames in order, each hit's number on its target
		System.Collections.Generic.List<string> hits = new System.Collections.Generic.List<string>();
		string[] last = new string[4];
		RunUntil(() =>
		{
			string[] now = { Damage("Player", 1), Damage("Player", 2), Damage("Enemy", 1), Damage("Enemy", 2) };
			for (int i = 0; i < 4; i++) if (now[i] != last[i] && now[i] != "") hits.Add((i < 2 ? "Player" : "Enemy") + (i % 2 + 1) + ":" + now[i]);
			last = now;
			return Damage("Enemy", 1) == "280";
		}, "the last blow lands", 1200);
		Assert.Equal(new[] { "Enemy2:120", "Player1:60", "Player2:50", "Enemy2:80", "Enemy1:280" }, hits);
		Assert.Contains("Status_05", GameObject.Find("Content/Enemy Party View/2/Unit/Status/Debuff").GetComponent<SpriteCarousel>().carouselSprites.Keys);
		Assert.Contains("Status_01", GameObject.Find("Content/Player Party View/2/Unit/Status/Debuff").GetComponent<SpriteCarousel>().carouselSprites.Keys);
		RunUntil(() => GameObject.Find("Content/Result/Result Mark").GetComponent<SpriteRenderer>().sprite != null, "the result shows", 300);
		Assert.Equal("pvp_win", GameObject.Find("Content/Result/Result Mark").GetComponent<SpriteRenderer>().sprite.name);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_battle_pvp_result", "the result level loads", 600);
	}

	[Fact]
	public void SkipGoesToTheResultAtOnceWithATicketSpent()
	{
		LandTop(Me(Ago(100)));
		Assert.Equal(new[] { "ico_ticket_full", "ico_ticket_full", "ico_ticket_full" }, Tickets());
		// the fight spends one of the three tickets: the server's new data has two
		Server.Answer("member/me", Me(Ago(65)));
		Fight();
		RunUntil(() => Shown("Content/BtnSkip"), "the intro closes");
		Tap(GameObject.Find("Content/BtnSkip"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_battle_pvp_result", "the result level loads", 10);
		Assert.True(Shown("CommonUI"));
		Assert.Equal(new[] { "ico_ticket_full", "ico_ticket_full", "ico_ticket_empty" }, Tickets());
	}

	/// <summary>A fight skipped to its result.</summary>
	static void FightToResult()
	{
		Fight();
		RunUntil(() => Shown("Content/BtnSkip"), "the intro closes");
		Tap(GameObject.Find("Content/BtnSkip"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_battle_pvp_result", "the result level loads", 10);
		Host.Frame();
	}

	[Fact]
	public void ResultStepsThroughBothPlayersThePointsTheRewardsAndTheRankUpThenLeavesOrGoesAgain()
	{
		LandTop(Me(Ago(100)));
		FightToResult();

		RunUntil(() => Shown("Content/Member Info List/rival info"), "the players' info shows", 120);
		Assert.Equal(new[] { "Aria", "Knight", "8 won 3 lost" }, new[] { "Label Name", "Label Honor", "Label Record" }.Select(l => Text("Content/Member Info List/member info/" + l)));
		Assert.Equal(new[] { "Borin", "Knight", "12 won 5 lost" }, new[] { "Label Name", "Label Honor", "Label Record" }.Select(l => Text("Content/Member Info List/rival info/" + l)));
		Assert.Equal("50PT", Text("Content/Reward Info/Battle Point/Label Current"));
		Assert.Equal("150PT to the next rank", Text("Content/Reward Info/Battle Point/Label Up To Rank Up"));

		RunUntil(() => Shown("Content/Reward Info/Buttons/BtnAgain"), "the buttons show", 1200);
		Assert.Equal("50PT", Text("Content/Reward Info/Battle Point/Label Current"));
		Assert.Equal("250PT to the next rank", Text("Content/Reward Info/Battle Point/Label Up To Rank Up"));
		Assert.Equal(50f / 300f, GameObject.Find("Content/Reward Info/Battle Point/Slider").GetComponent<UISlider>().value, 3);
		Transform rewards = GameObject.Find("Content/Reward Info/Rewards").transform;
		Assert.Equal(new[] { "pvp_reward", "5 crystals", "pvp_rank", "New honor: Knight" }, rewards.Cast<Transform>().Select(r => r.GetComponent<BattlePvpResult.RewardDetailView>() != null ? r.GetComponent<BattlePvpResult.RewardDetailView>().labelText.text : r.Find("Clear_Image").GetComponent<UISprite>().spriteName));

		// a fight from 500 to 700 points, past the top honor (600)
		AnswerFight("\"pvp_exp\":350", "\"pvp_exp\":700");
		GoTo("Content/Reward Info/Buttons/BtnAgain", "sc_battle_pvp_entrance");
		FightToResult();
		RunUntil(() => Shown("Content/Reward Info/Buttons/BtnLeave"), "the buttons show", 1200);
		Assert.Equal("New honor: Champion", GameObject.Find("Content/Reward Info/Rewards").transform.Cast<Transform>().Last().GetComponent<BattlePvpResult.RewardDetailView>().labelText.text);
		GoTo("Content/Reward Info/Buttons/BtnLeave", "sc_top");
	}

	[Fact]
	public void HonorListShowsEachLevelWithItsPointsAndRewardsAndGoesBack()
	{
		LandTop(Me(Ago(100)));
		EnterTower();
		Server.Answer("unit/show", "{\"error\":0,\"data\":{\"items\":[{\"unit_id\":\"20\",\"unit_name\":\"Terra\",\"skin_code\":\"20\",\"rarity\":4,\"element_type\":3}]}}");
		GoTo("Content/Others/BtnHonorList", "sc_battle_pvp_honor_list");
		RunUntil(() => Shown("Content/Reward List/RewardView 4"), "the honor levels show");

		string[] Line(int level)
		{
			Transform reward = GameObject.Find("Content/Reward List/RewardView " + level).transform;
			return new[] { reward.Find("Label Honor Name").GetComponent<UILabel>().text, reward.Find("Label Needed Battle Point").GetComponent<UILabel>().text }
				.Concat(reward.GetComponentsInChildren<UILabel>().Where(l => l.transform.parent.GetComponent<BattlePvpHonorList.ContentBaseView>() != null).Select(l => l.text)).ToArray();
		}
		Assert.Equal(new[] { "Novice", "0PT needed" }, Line(1));
		Assert.False(Shown("Content/Reward List/RewardView 1/Content Area"));
		Assert.Equal(new[] { "Fighter", "100PT needed", "5 crystals", "1000 money" }, Line(2));
		Assert.Equal(new[] { "Knight", "300PT needed", "3000 money", "Terra" }, Line(3));
		Assert.Equal(4, GameObject.Find("Content/Reward List/RewardView 3").GetComponentInChildren<BattlePvpHonorList.RarityView>().transform.childCount);
		Assert.Equal(new[] { "Champion", "600PT needed", "10 crystals", "5000 money", "Tide Spear" }, Line(4));
		RunUntil(() => GameObject.Find("Content/Reward List/RewardView 4").GetComponentInChildren<EqptImageHandler>() != null, "the equipment's image shows");
		Assert.Equal("20", Server.Requests.Last(r => r.Path == "unit/show").Form["unit_id"]);

		GoTo("Content/Others/BtnBack", "sc_battle_pvp_entrance");
	}

	/// <summary>The rankings' rows: rank (or medal), name, level, honor, wins and losses.</summary>
	static string[] Rows()
	{
		return GameObject.Find("Content/Persons").transform.Cast<Transform>().OrderBy(t => t.name).Select(t =>
			(t.Find("rank_img").gameObject.activeSelf ? t.Find("rank_img").GetComponent<UISprite>().spriteName : t.Find("rank").GetComponent<UILabel>().text)
			+ " " + string.Join(" ", new[] { "member_name", "level/member_level", "honor/honor_name", "battle_result/won_count", "battle_result/lost_count" }.Select(l => t.Find(l).GetComponent<UILabel>().text))).ToArray();
	}

	static void TapAndShow(string button, int rows)
	{
		Tap(GameObject.Find(button));
		RunUntil(() => GameObject.Find("Content/Persons").transform.childCount == rows, rows + " rows show", 120);
	}

	[Fact]
	public void RankingTabsShowTotalFriendsAndWeeklyRankingsWithMedalsAndThePlayersOwnLine()
	{
		LandTop(Me(Ago(100)));
		EnterTower();
		GoTo("Content/Others/BtnRanking", "sc_ranking");
		RunUntil(() => GameObject.Find("Content/Persons").transform.childCount == 3, "the friends' ranking shows");
		Assert.Equal(new[] { "ranking_1 Borin 9 Knight 12 4", "ranking_2 Aria 5 Fighter 7 3", "ranking_3 Nell 3 Novice 1 1" }, Rows());
		Assert.False(Shown("Content/Weekly Bar"));

		TapAndShow("Content/Tabs/Tab Total", 5);
		Assert.Equal(new[] { "ranking_1 Zed 40 Champion 120 10", "ranking_2 Yara 35 Champion 98 20", "ranking_3 Borin 9 Knight 12 4", "4 Aria 5 Fighter 7 3", "5 Vex 4 Novice 2 9" }, Rows());

		TapAndShow("Content/Tabs/Tab Weekly", 4);
		Assert.Equal("2026/12/07 ~ 2026/12/13", Text("Content/Weekly Bar/Date Title"));
		Assert.Equal(new[] { "Aria", "4", "1" }, new[] { "King Name", "Battle Result/Won Count", "Battle Result/Lost Count" }.Select(l => Text("Content/Weekly Bar/Title Bar/" + l)));
		Assert.Equal("ranking_2 Aria 5 Fighter 4 1", Rows()[1]);

		Server.Answer("pvp_ranking/weekly", "{\"error\":0,\"data\":{\"item\":{\"persons\":[{\"rank\":1,\"member_name\":\"Zed\",\"member_level\":40,\"honor_level\":4,\"unit_id\":20,\"won_count\":21,\"lost_count\":2},{\"rank\":2,\"member_name\":\"Yara\",\"member_level\":35,\"honor_level\":4,\"unit_id\":21,\"won_count\":18,\"lost_count\":5}],\"first_day\":\"2026-11-30\",\"last_day\":\"2026-12-06\",\"my_info\":{\"won_count\":\"0\",\"lost_count\":\"0\"}}}}");
		TapAndShow("Content/Weekly Bar/Prev Week Button", 2);
		Assert.Equal("1", Server.Requests.Last().Form["want_prev"]);
		Assert.Equal("2026/11/30 ~ 2026/12/06", Text("Content/Weekly Bar/Date Title"));
		Assert.Equal(new[] { "ranking_1 Zed 40 Champion 21 2", "ranking_2 Yara 35 Champion 18 5" }, Rows());
		Assert.False(Shown("Content/Weekly Bar/Prev Week Button"));

		TapAndShow("Content/Weekly Bar/Curr Week Button", 4);
		Assert.Equal("2026/12/07 ~ 2026/12/13", Text("Content/Weekly Bar/Date Title"));
		Assert.False(Shown("Content/Weekly Bar/Curr Week Button"));
		Assert.True(Shown("Content/Weekly Bar/Prev Week Button"));
	}

	[Fact]
	public void TicketsComeBackOneEveryHalfHourUpToThree()
	{
		Assert.Equal(new[] { 0, 0, 1, 2, 3, 3 }, new[] { 0, 29, 31, 65, 95, 600 }.Select(m => VELNELIX.FORMULA.getTicketCount(Ago(m))));
	}

	[Fact]
	public void BattlePointsGiveTheRankThePointsWithinItAndThoseToTheNext()
	{
		StoreLogin("token-1");
		Velnelix.ServerAccess.MasterHonorList honor = Make("MasterHonorList").AddComponent<Velnelix.ServerAccess.MasterHonorList>();
		honor.StartCoroutine(honor.StartDownload());
		RunUntil(() => PlayerPrefs.HasKey(DataMasterHonorList.StorageKey), "the honor master comes in");

		// ranks start at 0, 100, 300 and 600 points
		int[][] expected = { new[] { 1, 0, 100, 100 }, new[] { 1, 99, 100, 1 }, new[] { 2, 0, 200, 200 }, new[] { 2, 150, 200, 50 }, new[] { 3, 0, 300, 300 }, new[] { 3, 299, 300, 1 } };
		int[] points = { 0, 99, 100, 250, 300, 599 };
		for (int i = 0; i < points.Length; i++)
		{
			BattlePointCalculator calculator = new BattlePointCalculator(points[i]);
			Assert.Equal(expected[i], new[] { calculator.level, calculator.expInLevel, calculator.expRequired, calculator.expShortage });
		}
	}

	[Fact]
	public void RankingsAreKeptForFiveMinutesThenFetchedAgain()
	{
		LandTop(Me(Ago(100)));
		EnterTower();
		GoTo("Content/Others/BtnRanking", "sc_ranking");
		RunUntil(() => GameObject.Find("Content/Persons").transform.childCount == 3, "the friends' ranking shows");
		TapAndShow("Content/Tabs/Tab Total", 5);
		TapAndShow("Content/Tabs/Tab Friend", 3);

		// home and in again: the kept rankings show without asking the server
		GoTo("CommonUI/BottomUI/BtnHome", "sc_top");
		EnterTower();
		GoTo("Content/Others/BtnRanking", "sc_ranking");
		RunUntil(() => GameObject.Find("Content/Persons").transform.childCount == 3, "the friends' ranking shows again");
		Assert.Equal(1, Paths().Count(p => p == "pvp_ranking/friend"));
		Assert.Equal(1, Paths().Count(p => p == "pvp_ranking/total"));

		// kept more than five minutes ago: asked again
		PlayerPrefs.SetString("RankingChkTime_2", (Environment.TickCount - 5 * 60 * 1000 - 1).ToString());
		GoTo("CommonUI/BottomUI/BtnHome", "sc_top");
		EnterTower();
		GoTo("Content/Others/BtnRanking", "sc_ranking");
		RunUntil(() => Paths().Count(p => p == "pvp_ranking/friend") == 2, "the friends' ranking is fetched again");

		// kept before the device restarted (its tick count above today's): asked again
		PlayerPrefs.SetString("RankingChkTime_2", (Environment.TickCount + 60 * 1000).ToString());
		GoTo("CommonUI/BottomUI/BtnHome", "sc_top");
		EnterTower();
		GoTo("Content/Others/BtnRanking", "sc_ranking");
		RunUntil(() => Paths().Count(p => p == "pvp_ranking/friend") == 3, "the friends' ranking is fetched again");
	}

	[Fact]
	public void BattleTowerLetsAPlayerWithATicketInAndSendsTooLowALevelBack()
	{
		LandTop(Me(Ago(100)));
		EnterTower();
		Assert.Equal(0f, ContentX("Content/Party"));
		Assert.Equal(0f, ContentX("Content/Member Info"));
		Assert.Null(Box());

		// with the server's new data below the level, the entrance (back from the honor list) tells so and goes
		// back to the top page
		GoTo("Content/Others/BtnHonorList", "sc_battle_pvp_honor_list");
		RefreshMe(Me(Ago(100)).Replace("\"member_exp\":216", "\"member_exp\":150"));
		GoTo("Content/Others/BtnBack", "sc_battle_pvp_entrance");
		RunUntil(() => UnityEngine.Object.FindObjectOfType<MessageBox.FairyNoticeView>() != null, "the level notice shows");
		Assert.Equal(2700f, ContentX("Content/Party"));
		Host.Frames(150);
		Tap(Box().gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_top", "back on the top page");
	}
}
