using System.Linq;
using UnityEngine;
using Velnelix.ServerAccess;
using Velnelix.ServerResponse;
using GameServerStandIn;
using ObmeRio.Register;
using Xunit;

/// <summary>The program's start: title screen, registration, login, download check.</summary>
public class StartTests : GameTest
{
	[Fact]
	public void TitleTapSendsNameAndTimeZoneThenPlaysTheMovieAndLoadsTheDownloadCheck()
	{
		StoreLogin("token-1");
		Scenes.Title();
		GameObject touch = GameObject.Find("TitleScreen/Title/TouchArea");
		Host.Frames(2);

		Tap(touch);
		RunUntil(() => Host.LevelsLoaded.Contains("sc_check_download"), "the download check loads");

		Assert.Equal(new[] { "check_member_name", "member/update_timezone" }, Paths());
		Assert.Equal("token-1", Server.Requests[1].Headers["X-ACCESS-TOKEN"]);
		Assert.Equal("English", Server.Requests[1].Headers["X-Lang"]);
		Assert.Equal(new[] { "opening.mp4" }, Host.MoviesPlayed);
	}

	/// <summary>The scene's login request, as the title scenes hold it (no login is needed to send it).</summary>
	static APILogin MakeLogin()
	{
		APILogin login = Make("APILogin").AddComponent<APILogin>();
		login.loginRequired = false;
		return login;
	}

	[Fact]
	public void AStoredTerminalCodeLogsInAndTheTokenIsKept()
	{
		PlayerPrefs.SetString(LocalStorage<DataRegister>.StorageKey, "{\"item\":{\"terminal_code\":\"T-0001\"}}");
		MakeLogin();
		bool logged = false;
		MessageManager.Register("TitleScreen.Logged", Make("Listener"), m => logged = true);

		MessageManager.Send("TitleScreen.Login");
		RunUntil(() => logged, "the player is logged in");

		Assert.Equal("T-0001", Server.Requests.Single(r => r.Path == "auth_terminal/login").Form["terminal_code"]);
		Assert.Equal("a1b2c3", CommData.Login.item.access_token);
		Assert.True(APILogin.AuthTokenCheck());
	}

	[Fact]
	public void ALoginAnsweredWithMaintenanceStoresItsAddressAndLeavesForTheMaintenanceLevel()
	{
		Server.Answer("auth_terminal/login", "{\"error\":3,\"url\":\"http://maintenance.example/\"}");
		MakeLogin();

		MessageManager.Send("TitleScreen.Login");
		RunUntil(() => Host.LevelsLoaded.Count > 0, "a level loads");

		Assert.Equal("http://maintenance.example/", PlayerPrefs.GetString("MaintainUrl"));
		Assert.Equal("sc_maintain", Host.LevelsLoaded[0]);
		Assert.False(APILogin.AuthTokenCheck());
	}

	[Fact]
	public void TheDownloadCheckDownloadsTheMissingBundlesThenFindsThemCachedNextTime()
	{
		StoreLogin("token-1");
		PlayerPrefs.SetString("RegisterFlowManager_Finish", string.Empty);
		PlayerPrefs.SetInt("IsTutorialEnd", 1);
		Host.BuildScene = level => { if (level == "sc_download") Scenes.Download(); };
		Scenes.CheckDownload();

		RunUntil(() => Host.LevelsLoaded.Contains("sc_asset_preloader"), "the download ends at the preloader");
		Assert.Equal(new[] { "sc_download", "sc_asset_preloader" }, Host.LevelsLoaded);
		Assert.Equal(9, Paths().Count(p => p.EndsWith("/bundleControlJSONFile.json")));
		Assert.True(Caching.IsVersionCached(Velnelix.Settings.API.BUNDLE_HOST + "story/pc_Story_01_Area_02.unity3d", 1));
		Assert.True(Caching.IsVersionCached(Velnelix.Settings.API.BUNDLE_HOST + "units/pc_10.unity3d", 1));
		Assert.False(Caching.IsVersionCached(Velnelix.Settings.API.BUNDLE_HOST + "banner/pc_summon_banner_ja_JP.unity3d", 1), "another language's bundle is not downloaded");

		Host.LevelsLoaded.Clear();
		Scenes.CheckDownload();
		RunUntil(() => Host.LevelsLoaded.Count > 0, "a level loads");
		Assert.Equal(new[] { "sc_asset_preloader" }, Host.LevelsLoaded);
		Assert.Empty(AssetBundleList.downloadList);
	}

	[Fact]
	public void ANewPlayerNamesChoosesRegistersAndSummonsTheFirstUnitThenGoesToTheTutorial()
	{
		Scenes.Register();
		bool choosing = false;
		MessageManager.Register("TitleScreen.DisplayMegamiSelection", Make("Screen"), m => choosing = m.MessageValue == "true");
		Host.Frames(2);
		Assert.True(MasterAudio.IsSoundGroupPlaying(Constants.AudioRes.BGM_Register));

		GameObject.Find("Register/MemberName/NameInput").GetComponent<UIInput>().value = "Hero";
		Tap(GameObject.Find("Register/MemberName/BtnDecide"));
		RunUntil(() => choosing, "the name is taken and the characters show");
		GameObject.Find("Register/CharacterSelect").SendMessage("OnCharacterAnimationComplete");
		Tap(GameObject.Find("Register/CharacterSelect/SelectBox/Megami2"));
		Host.Frames(2);
		Tap(Box().confirmButton.gameObject);

		RunUntil(() => GameObject.Find("GachaEffectPrefab(Clone)/GachaEffect(Clone)") != null, "the summon effect shows");
		Tap(GameObject.Find("GachaEffectPrefab(Clone)/GachaEffect(Clone)"));
		RunUntil(() => GameObject.Find("GachaEffectPrefab(Clone)/UnitDetail/TapArea") != null, "the summoned unit shows");
		Tap(GameObject.Find("GachaEffectPrefab(Clone)/UnitDetail/TapArea"));
		RunUntil(() => Host.LevelsLoaded.Contains("sc_tutorial"), "the tutorial loads");

		Request register = Server.Requests.Single(r => r.Path == "auth_terminal/register");
		Assert.Equal("Hero", register.Form["member_name"]);
		Assert.Equal("2", register.Form["first_unit_type"]);
		Assert.Equal("T-0001", CommData.Register.item.terminal_code);
		Assert.Equal("a1b2c3", CommData.Login.item.access_token);
		Assert.Equal("10", RegisterData.firstUnit.unit_id);
	}

	[Fact]
	public void TheOpeningScenarioShowsItsLinesInTurnThenLeavesForTheRegistration()
	{
		OpeningScenarioManager.currentStep = 0;
		Scenes.OpeningScenario();
		UILabel dialog = GameObject.Find("OpeningScenario/Scenario/Dialog/Label").GetComponent<UILabel>();
		UIPanel panel = GameObject.Find("OpeningScenario").GetComponent<UIPanel>();
		Host.Frames(3);
		Assert.Equal("Long ago, the goddesses kept the world in peace.", dialog.text);

		Tap(dialog.transform.parent.gameObject);
		Tap(dialog.transform.parent.gameObject);
		Host.Frames(3);
		Assert.Equal("Then the Lord of the Underworld rose and covered the land in darkness.", dialog.text);

		RunUntil(() => Host.LevelsLoaded.Count > 0, "the opening ends");
		Assert.Equal(new[] { "sc_register" }, Host.LevelsLoaded);
		Assert.Equal("And so, the hero's story begins...", dialog.text);
		Assert.Equal(0f, panel.alpha);
	}

	[Fact]
	public void TheTutorialStepsThroughTheFairysLinesOnEachTouchThenStartsTheFirstBattle()
	{
		PlayerPrefs.SetString(LocalStorage<DataRegister>.StorageKey, "{\"item\":{\"member_name\":\"Hero\"}}");
		Transform scenario = Scenes.Tutorial().scenarioObject.transform;
		UILabel dialog = scenario.Find("Dialog").GetComponent<UILabel>();
		UILabel performer = scenario.Find("Name").GetComponent<UILabel>();
		RunUntil(() => dialog.text != string.Empty, "the first line shows");
		Assert.Equal("...Can you hear me? Please, wake up!", dialog.text);
		Assert.Equal("???", performer.text);

		for (int line = 1; line < 8; line++)
		{
			Tap(scenario.Find("TouchArea").gameObject);
			Host.Frames(2);
			Assert.Equal(string.Format(Localization.instance.Get("tutorial_" + line), "[FFD653]Hero[-]"), dialog.text);
		}
		Assert.Equal("Momo", performer.text);
		Assert.Empty(Host.LevelsLoaded);

		Tap(scenario.Find("TouchArea").gameObject);
		Host.Frame();
		Assert.Equal(new[] { "sc_battle_quest" }, Host.LevelsLoaded);
	}

	[Fact]
	public void AutoRegisterRegistersAPlayerWithoutATokenAndLogsIn()
	{
		Make("APIRegister").AddComponent<APIRegister>().loginRequired = false;
		MakeLogin();
		Make("AutoRegister").AddComponent<AutoRegister>();

		RunUntil(() => Host.LevelsLoaded.Count > 0, "a level loads");

		Assert.Equal(new[] { "auth_terminal/register", "auth_terminal/login" }, Paths());
		Assert.Equal("dummy_test", Server.Requests[0].Form["member_name"]);
		Assert.Equal("T-0001", Server.Requests[1].Form["terminal_code"]);
		Assert.Equal("a1b2c3", CommData.Login.item.access_token);
		Assert.Equal(new[] { "ScenarioViewer" }, Host.LevelsLoaded);
	}
}
