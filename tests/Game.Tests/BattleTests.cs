using System.Linq;
using Pelsaza.Battle;
using UnityEngine;
using Velnelix.ServerResponse;
using Xunit;

/// <summary>The quest battle: the tutorial battle of the first launch, turns, skills, fever, waves, win and lose.</summary>
public class BattleTests : GameTest
{
	static GameObject Find(string path) { return GameObject.Find(path); }

	static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	/// <summary>The download check fetches the master data (the effects) as on the first launch; its next level is not made.</summary>
	static void DownloadMasters()
	{
		StoreLogin("token-1");
		PlayerPrefs.SetString("RegisterFlowManager_Finish", string.Empty);
		PlayerPrefs.SetInt("IsTutorialEnd", 1);
		Scenes.CheckDownload();
		RunUntil(() => Host.LevelsLoaded.Count > 0, "the download check is done");
		Host.LevelsLoaded.Clear();
		Host.BuildScene = Scenes.Build;
	}

	static string Dialog() { GameObject go = Find("Battle/Tutorial/Dialog/Label"); return go == null ? null : go.GetComponent<UILabel>().text; }

	static void WaitDialog(string step) { RunUntil(() => Dialog() == "battle_tutorial_" + step, "the tutorial says " + step); }

	/// <summary>Taps the fight button once it shows (the turn is ready).</summary>
	static void Fight()
	{
		RunUntil(() => Find("Battle/Fight Button") != null, "the fight button shows");
		Tap(Find("Battle/Fight Button"));
	}

	[Fact]
	public void TheTutorialBattleRunsItsStepsThenTheTutorialEndsAtHome()
	{
		DownloadMasters();
		PlayerPrefs.SetString(LocalStorage<DataRegister>.StorageKey, "{\"item\":{\"member_name\":\"Hero\"}}");
		Application.LoadLevel("sc_battle_quest");
		Host.Frame();
		RunUntil(() => Find("Battle/Fight Button") != null, "the fight button shows");
		Assert.Equal("1. tutorial_step_1", Text("Battle/Waves/Wave View/Label"));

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
		RunUntil(() => Find("Battle/Player Party/1/Unit/Skill Ready") != null && Find("Battle/Fight Button") != null, "the first unit's skill is ready");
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
}
