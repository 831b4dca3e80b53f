using ObmeRio.Register;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>The levels of the program's start: title, download check, opening scenario, registration, tutorial.</summary>
public static partial class Scenes
{
	/// <summary>sc_opening_screen: the title with its touch area, the opening movie and the requests of the start; the
	/// first launch takes the device's language.</summary>
	public static TitleScreenController Title()
	{
		GameObject root = Make("TitleScreen");
		root.AddComponent<SystemLanguageChecker>();
		GameObject screen = Make("Title", root);
		MakeMessageButton("TouchArea", "TitleScreen.TouchedTitleScreen", screen);
		TitleScreenController title = root.AddComponent<TitleScreenController>();
		title.titleScreen = screen.transform;
		title.movieController = root.AddComponent<OpeningMovieController>();
		title.btnOpeningMovie = MakeButton("BtnOpeningMovie", root).GetComponent<UIButton>();
		title.apiMemberName = Make("APIMemberName", root).AddComponent<APIMemberName>();
		title.apiUpdateTimeZone = Make("APIUpdateTimeZone", root).AddComponent<APIUpdateTimeZone>();
		return title;
	}

	/// <summary>sc_check_download: the download queues (the asset bundle lists) and what follows when they are in.</summary>
	public static CheckDownloadsDataManager CheckDownload()
	{
		GameObject root = Make("CheckDownload");
		GameObject queues = Make("AssetListDownloadProcess", root);
		queues.SetActive(false);
		Make("AssetBundleList", queues).AddComponent<AssetBundleList>().loginRequired = false;
		Queue<MasterHonorList>(queues, "MasterHonorList").loginRequired = false;
		Queue<APIBasicInfo>(queues, "APIBasicInfo").loginRequired = false;
		Queue<MasterEffectList>(queues, "MasterEffectList").loginRequired = false;
		Queue<MasterSkillList>(queues, "MasterSkillList").loginRequired = false;
		Queue<MasterLeaderSkillLabelInfoList>(queues, "MasterLeaderSkillLabelInfoList").loginRequired = false;
		root.AddComponent<PreDownloadSceneController>();
		CheckDownloadsDataManager manager = root.AddComponent<CheckDownloadsDataManager>();
		manager.assetListDownloadProcess = queues;
		return manager;
	}

	/// <summary>sc_opening_scenario: the opening's lines, one after another, then the registration.</summary>
	public static OpeningScenarioManager OpeningScenario()
	{
		GameObject root = Make("OpeningScenario");
		root.AddComponent<UIPanel>();
		GameObject scenario = Make("Scenario", root);
		GameObject dialog = Make("Dialog", scenario);
		dialog.AddComponent<BoxCollider>();
		dialog.AddComponent<OpeningDialogController>();
		scenario.AddComponent<TitleScenarioContentHandler>().dialogLabel = Make("Label", dialog).AddComponent<UILabel>();
		GameObject managerObject = Make("Manager");
		managerObject.SetActive(false);
		OpeningScenarioManager manager = managerObject.AddComponent<OpeningScenarioManager>();
		manager.scenarioObject = scenario;
		manager.actionDispatcher = root.AddComponent<ObmeRioDispatcher>();
		managerObject.SetActive(true);
		return manager;
	}

	/// <summary>sc_register: the registration's steps in order (name, first character, register and log in, the
	/// player's first data, the first unit, its summon), each on its own object as the scene holds them.</summary>
	public static RegisterFlowManager Register()
	{
		GameObject root = Make("Register");
		Bgm(root, "BGM_Register");
		APILogin login = Make("APILogin", root).AddComponent<APILogin>();
		login.loginRequired = false;
		login.manualDownloadedFlag = true;

		MemberName name = Make("MemberName", root).AddComponent<MemberName>();
		GameObject input = Make("NameInput", name.gameObject);
		name.uiInput = input.AddComponent<UIInput>();
		name.uiInput.label = Make("Label", input).AddComponent<UILabel>();
		name.uiLabelNGText = Make("NGText", name.gameObject).AddComponent<UILabel>();
		name.uiLabelNGText.gameObject.SetActive(false);
		name.apiMemberName = name.gameObject.AddComponent<APIMemberName>();
		name.apiMemberName.loginRequired = false;
		MakeMessageButton("BtnDecide", "TitleScreen.SetPlayerName", name.gameObject);

		GameObject selection = Make("CharacterSelect", root);
		selection.SetActive(false);
		CharacterSelect select = selection.AddComponent<CharacterSelect>();
		select.selectBox = Make("SelectBox", selection);
		select.selectButtons = new UIButton[4];
		select.selectLight = new UISprite[4];
		select.characterImages = new Texture2D[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject button = MakeMessageButton("Megami" + (i + 1), "TitleScreen.SetFirstMegami", select.selectBox);
			button.GetComponent<ButtonMessageHandler>().messageValue = (i + 1).ToString();
			Make("Name", button).AddComponent<UILabel>();
			select.selectButtons[i] = button.GetComponent<UIButton>();
			select.selectLight[i] = Make("Light" + (i + 1), select.selectBox).AddComponent<UISprite>();
			select.characterImages[i] = new Texture2D(2, 2) { name = "megami_" + (i + 1) };
		}
		select.characterTexture = Make("Character", selection).AddComponent<UITexture>();
		select.characterIntroduction = Make("Introduction", selection).AddComponent<UILabel>();
		selection.SetActive(true);

		Register register = Make("Register", root).AddComponent<Register>();
		register.apiRegister = register.gameObject.AddComponent<APIRegister>();
		register.apiRegister.loginRequired = false;
		register.apiRegister.autoLogin = true;

		DownloadData download = Make("DownloadData", root).AddComponent<DownloadData>();
		download.api = new BaseRequest[] { Make("UnitList", download.gameObject).AddComponent<UnitList>(), Make("PartyShow", download.gameObject).AddComponent<MemberPartyShow>() };

		PrepareSummon prepare = Make("PrepareSummon", root).AddComponent<PrepareSummon>();
		prepare.apiShowUnit = prepare.gameObject.AddComponent<ShowUnit>();

		SummonFirstUnit summon = Make("SummonFirstUnit", root).AddComponent<SummonFirstUnit>();

		RegisterFlowManager flow = root.AddComponent<RegisterFlowManager>();
		flow.flows = new ObmeRioFlow[] { name, select, register, download, prepare, summon };
		return flow;
	}

	/// <summary>sc_tutorial: the fairy's lines over the scenario's performer and background; a touch goes on.</summary>
	public static TutorialManager Tutorial()
	{
		GameObject root = Make("Tutorial");
		root.SetActive(false);
		GameObject scenario = Scenario(root);
		MakeMessageButton("TouchArea", "QuestStory.PlayScenario", scenario);
		TutorialManager manager = root.AddComponent<TutorialManager>();
		manager.scenarioObject = scenario;
		manager.actionDispatcher = root.AddComponent<ObmeRioDispatcher>();
		root.SetActive(true);
		return manager;
	}

	/// <summary>A scenario's view: the performer over the background, the performer's name and the line.</summary>
	static GameObject Scenario(GameObject root, string name = "Scenario")
	{
		GameObject scenario = Make(name, root);
		ScenarioContentHandler content = scenario.AddComponent<ScenarioContentHandler>();
		content.performerLoader = Make("Performer", scenario).AddComponent<ScenarioTextureLoader>();
		content.performerLoader.imageType = ScenarioTextureLoader.TextureType.Preformer;
		content.performerLoader.uiTexture = content.performerLoader.gameObject.AddComponent<UITexture>();
		content.backgroundLoader = Make("Background", scenario).AddComponent<ScenarioTextureLoader>();
		content.backgroundLoader.uiTexture = content.backgroundLoader.gameObject.AddComponent<UITexture>();
		content.performerNameLabel = Make("Name", scenario).AddComponent<UILabel>();
		content.dialogLabel = Make("Dialog", scenario).AddComponent<UILabel>();
		return scenario;
	}

	/// <summary>sc_download: the fairy's tip while the bundles that the download check found missing download,
	/// then on as the download check goes on.</summary>
	public static DownloadManager Download()
	{
		GameObject root = Make("Download");
		root.SetActive(false);
		DownloadTipManager tip = root.AddComponent<DownloadTipManager>();
		tip.scenarioObject = Scenario(root);
		tip.actionDispatcher = root.AddComponent<ObmeRioDispatcher>();
		root.AddComponent<PreDownloadSceneController>();
		DownloadManager download = root.AddComponent<DownloadManager>();
		root.SetActive(true);
		return download;
	}
}
