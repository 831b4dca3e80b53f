using GALVOVAN.ViewUnitList;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The home levels: the preloader that fetches the player's data, the common UI (the player's info above, the
/// navigation below) that stays while the contents change, and the contents: news, top page, deck, basement,
/// help, and the maintenance page. A level's objects are made inactive, given their inspector fields, then shown,
/// as a loaded scene wakes its objects with their fields set.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_asset_preloader: the player's data as download queues; when they are in, the unit list manager
	/// preloads the party's icons and loads the common UI.</summary>
	public static CheckDownloadsDataManager AssetPreloader()
	{
		GameObject root = Make("AssetPreloader");
		GameObject queues = Make("DownloadQueues", root);
		queues.SetActive(false);
		Queue<Velnelix.ServerAccess.MemberMe>(queues, "MemberMe");
		Queue<MyProfileShow>(queues, "MyProfileShow");
		Queue<UnitList>(queues, "UnitList");
		Queue<MemberPartyList>(queues, "MemberPartyList");
		Queue<EquipmentList>(queues, "EquipmentList");
		Queue<MemberEquipmentAll>(queues, "MemberEquipmentAll");
		Queue<APIStoryProcess>(queues, "APIStoryProcess");
		Make("APIQuestStory", queues).AddComponent<APIQuestStory>();
		Queue<LotteryList>(queues, "LotteryList");
		Queue<MasterUnitFriendly>(queues, "MasterUnitFriendly");
		Queue<CollectionUnitList>(queues, "CollectionUnitList");
		CheckDownloadsDataManager manager = root.AddComponent<CheckDownloadsDataManager>();
		manager.assetListDownloadProcess = queues;
		GameObject units = Make("UnitListManager");
		UnitListManager unitList = units.AddComponent<UnitListManager>();
		unitList.unitListPreloader = units.AddComponent<UnitListPreloader>();
		unitList.apiShowUnit = units.AddComponent<ShowUnit>();
		unitList.apiUnitList = units.AddComponent<UnitList>();
		unitList.unitListController = UnitListController(units);
		return manager;
	}

	static T Queue<T>(GameObject parent, string name) where T : BaseRequest
	{
		T request = Make(name, parent).AddComponent<T>();
		request.addToQueue = true;
		return request;
	}

	/// <summary>sc_common: the common UI, kept across contents: the player's info on top, the navigation below.</summary>
	public static CommonUIManager Common()
	{
		GameObject root = Make("CommonUI");
		root.SetActive(false);
		GameObject frame = Make("Frame", root);
		GameObject top = Make("TopUI", root);
		InfoLabel(top, "Label Name", "member_name");
		InfoLabel(top, "Label Level", "member_level");
		InfoLabel(top, "Label Exp", "current_member_exp", "current_member_exp_at");
		InfoLabel(top, "Label Stamina", "current_stamina", "max_stamina");
		PvpTickets(top);
		CountLabel(InfoLabel(top, "Label Coin", "coin"), "CommonUI.UpdateCoin");
		CountLabel(InfoLabel(top, "Label Crystal", "diamond"), "CommonUI.UpdateDiamond");
		CountLabel(InfoLabel(top, "Label Money", "money"), "CommonUI.UpdateMoney");
		GameObject bottom = Make("BottomUI", root);
		MakeButton("BtnHome", bottom).AddComponent<BtnCommonUI>().contentName = "sc_top";
		MakeButton("BtnDeck", bottom).AddComponent<BtnCommonUI>().contentName = "sc_deck";
		MakeButton("BtnBasement", bottom).AddComponent<BtnCommonUI>().contentName = "sc_basement";
		foreach (Transform button in bottom.transform) button.gameObject.AddComponent<AudioPlayNormalBtnClicked>();
		root.AddComponent<SceneManager>();
		CommonUIManager manager = root.AddComponent<CommonUIManager>();
		manager.commonUI = frame;
		manager.topUI = top;
		manager.bottomUI = bottom;
		bottom.transform.localPosition = new Vector3(0f, -430f, 0f);
		root.SetActive(true);
		return manager;
	}

	/// <summary>A label of the player's info: a field of the object that "CommonUI.UpdateInfo" carries.</summary>
	static GameObject InfoLabel(GameObject parent, string name, string field)
	{
		GameObject go = Make(name, parent);
		UnitDataItemLabel label = go.AddComponent<UnitDataItemLabel>();
		label.messageName = "CommonUI.UpdateInfo";
		label.usingFieldName = field;
		return go;
	}

	/// <summary>A label of the player's info shown as "value/maximum", both fields of the object.</summary>
	static GameObject InfoLabel(GameObject parent, string name, string field, string maxField)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>();
		UnitDataItemLabelTwoValuesFormatted label = go.AddComponent<UnitDataItemLabelTwoValuesFormatted>();
		label.messageName = "CommonUI.UpdateInfo";
		label.usingFieldName = field;
		label.maxValueFieldName = maxField;
		label.formattedStr = "{0}/{1}";
		return go;
	}

	/// <summary>The PvP tickets: a mark for each of the three, full or empty, from the player's pvp_at; one comes back
	/// every half hour.</summary>
	static void PvpTickets(GameObject parent)
	{
		GameObject go = Make("PvpTickets", parent);
		ZeldaHPGenerator marks = go.AddComponent<ZeldaHPGenerator>();
		marks.fullSpriteName = "ico_ticket_full";
		marks.emptySpriteName = "ico_ticket_empty";
		marks.maxHP = 3;
		PVPTicketValueCounter tickets = go.AddComponent<PVPTicketValueCounter>();
		tickets.messageName = "CommonUI.UpdateInfo";
		tickets.fieldNameOfCountAt = "pvp_at";
		tickets.tickSeconds = 1800;
		tickets.zeldaHPGenerator = marks;
	}

	/// <summary>The label also shows the count that the message carries, when a purchase or a reward changes it.</summary>
	static void CountLabel(GameObject label, string message)
	{
		label.AddComponent<UILabelHandler>().messageName = message;
	}

	/// <summary>A content level: its objects under the root "/Content", which the common UI unloads before the next.</summary>
	static GameObject Content()
	{
		GameObject content = Make("Content");
		content.SetActive(false);
		return content;
	}

	/// <summary>sc_news: the news, closed to the top page.</summary>
	public static GameObject News()
	{
		GameObject content = Content();
		Bgm(content, "BGM_Normal_Ui");
		BackSound(MakeButton("BtnClose", content)).AddComponent<BtnNextScene>().nextSceneName = "sc_top";
		content.SetActive(true);
		return content;
	}

	/// <summary>sc_top: the scrolled buttons to the game's parts, the party's icons, the notices' badges.</summary>
	public static GameObject Top()
	{
		GameObject content = Content();
		Bgm(content, "BGM_Normal_Ui");
		GameObject scroll = Make("TopScroll", content);
		scroll.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 600f, 300f);
		UIDraggablePanel panel = scroll.AddComponent<UIDraggablePanel>();
		panel.scale = new Vector3(1f, 0f, 0f);
		GameObject grid = Make("Grid", scroll);
		grid.AddComponent<UICenterOnChild>();
		ScrollButton<TopScrollButtonHandler>(grid, "BtnQuest", 0, panel).nextSceneName = "sc_quest_story";
		ScrollButton<TopScrollBtnBattleTowerHandler>(grid, "BtnBattleTower", 1, panel);
		ScrollButton<TopScrollButtonHandler>(grid, "BtnSummon", 2, panel).nextSceneName = "sc_summon_list";

		GameObject party = Make("PartyIcons", content);
		GameObject[] icons = new GameObject[5];
		for (int i = 0; i < icons.Length; i++)
		{
			GameObject icon = MakeButton("Unit" + (i + 1), party);
			icon.GetComponent<Collider>().enabled = false;
			icon.GetComponent<UIButton>().enabled = false;
			icon.AddComponent<BtnTopUnitHandler>().elementTexture = Make("Element", icon).AddComponent<UITexture>();
			Make("Image", icon).AddComponent<UITexture>().gameObject.AddComponent<UnitTextureHandler>();
			icons[i] = icon;
		}
		party.AddComponent<TopPartyCharIconListHandler>().charIconGameObjects = icons;
		MakeButton("BtnPartySelect", party).AddComponent<BtnAddScene>();
		UnitDetail(content);
		content.AddComponent<UnitController>().apiShowUnit = content.AddComponent<ShowUnit>();

		Make("NoticeInfo", content).AddComponent<NoticeInfo>();
		Badge(content, "BadgePresent", "NoticeInfo.UpdateInfo");
		MakeButton("BtnPresent", content).AddComponent<BtnChangeContent>().contentName = "sc_present";
		Badge(content, "BadgeFriend", "NoticeInfo.UpdateFriend");
		content.SetActive(true);
		return content;
	}

	static T ScrollButton<T>(GameObject grid, string name, int index, UIDraggablePanel panel) where T : TopScrollButtonHandler
	{
		GameObject button = Make(name, grid);
		button.transform.localPosition = new Vector3(300f * index, 0f, 0f);
		button.AddComponent<BoxCollider>();
		Make("Background", button).AddComponent<UISprite>();
		if (typeof(T) == typeof(TopScrollBtnBattleTowerHandler)) Make("Lock", button).AddComponent<UISprite>().gameObject.SetActive(false);
		button.AddComponent<UIDragPanelContents>().draggablePanel = panel;
		AudioMethodListener sound = button.AddComponent<AudioMethodListener>();
		sound.methodName = "OnClick";
		sound.actionName = "PlaySE";
		sound.soundName = "SE_Open";
		return button.AddComponent<T>();
	}

	/// <summary>A notice badge: hidden until the message carries a count above zero, then the count.</summary>
	static void Badge(GameObject parent, string name, string message)
	{
		GameObject badge = Make(name, parent);
		Make("Background", badge).AddComponent<UISprite>().gameObject.SetActive(false);
		Make("Label Count", badge).AddComponent<UILabel>().gameObject.SetActive(false);
		badge.AddComponent<NoticeIconHandler>().messageName = message;
	}

	/// <summary>sc_deck: the deck page, shown without the top UI.</summary>
	public static GameObject Deck()
	{
		GameObject content = Content();
		Bgm(content, "BGM_Normal_Ui");
		content.AddComponent<DeckController>();
		MakeButton("BtnUnit", content).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.UNIT_LIST;
		MakeButton("BtnSell", content).AddComponent<BtnChangeContent>().contentName = "sc_sell";
		MakeButton("BtnParty", content).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.PARTY;
		MakeButton("BtnPowerUp", content).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.POWERUP;
		MakeButton("BtnEvolution", content).AddComponent<BtnChangeContent>().contentName = "sc_evolution";
		MakeButton("BtnEquipment", content).AddComponent<BtnChangeContent>().contentName = "sc_equipment";
		content.SetActive(true);
		return content;
	}

	/// <summary>sc_basement: the player's base: the equipment shop, the help, and back.</summary>
	public static GameObject Basement()
	{
		GameObject content = Content();
		Bgm(content, "BGM_Fort");
		GameObject shop = MakeButton("BtnUserShop", content);
		BtnUserShop userShop = shop.AddComponent<BtnUserShop>();
		userShop.sprite_background = shop.GetComponent<UISprite>();
		userShop.label_btnName = Make("Label", shop).AddComponent<UILabel>();
		userShop.sprite_equipType = Make("EquipType", shop).AddComponent<UITexture>();
		userShop.sceneUserShopName = "sc_user_eqpt_store";
		userShop.sceneCreateUserShopName = "sc_create_usershop";
		// the shop of the profile shown: a friend's when their profile is opened (the profile's equipShopButton)
		NewBtnUserShop shownShop = shop.AddComponent<NewBtnUserShop>();
		shownShop.iCon = Make("Icon", shop).AddComponent<UISprite>();
		shownShop.label = Make("Label Shop", shop).AddComponent<UILabel>();
		shownShop.sceneUserShopName = "sc_user_eqpt_store";
		shownShop.sceneCreateUserShopName = "sc_create_usershop";
		MakeButton("BtnHelp", content).AddComponent<BtnChangeContent>().contentName = "sc_help";
		MakeButton("BtnFriend", content).AddComponent<BtnChangeContent>().contentName = "sc_friend";
		MakeButton("BtnGuild", content).AddComponent<BtnChangeContent>().contentName = "sc_create_guild";
		MakeButton("BtnCollection", content).AddComponent<BtnChangeContent>().contentName = "sc_collection";
		Profile(content, shop);
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnUnitNavigator>().messageName = "Scene.ChangeLastWithLeaveAnimation";
		content.SetActive(true);
		return content;
	}

	/// <summary>sc_help: the help pages in a web view, in the player's language, and the help list.</summary>
	public static HelpController Help()
	{
		GameObject content = Content();
		UniWebView webView = Make("WebView", content).AddComponent<UniWebView>();
		webView.loadOnStart = true;
		HelpController help = content.AddComponent<HelpController>();
		help.uniWebView = webView;
		HelpList(content);
		content.SetActive(true);
		return help;
	}

	/// <summary>The help list: an entry per help that "HelpList.Init" carries, in a column; an entry sends "Help.Open" with its id.</summary>
	static void HelpList(GameObject parent)
	{
		GameObject entry = Host.CreatePrefab("One Help");
		entry.AddComponent<OneHelpController>().labelDesc = Make("Label Desc", entry).AddComponent<UILabel>();
		entry.AddComponent<BoxCollider>();
		entry.AddComponent<ButtonMessageHandler>().messageName = "Help.Open";
		HelpListController list = Make("HelpList", parent).AddComponent<HelpListController>();
		list.prefabOneHelp = entry;
		list.listRoot = Make("Grid", list.gameObject);
		UIGrid grid = list.listRoot.AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 80f;
	}

	/// <summary>sc_maintain: the maintenance page that the server's answer named, in a web view.</summary>
	public static MaintainController Maintain()
	{
		GameObject root = Make("Maintain");
		root.SetActive(false);
		MaintainController maintain = root.AddComponent<MaintainController>();
		maintain.uniWebView = Make("WebView", root).AddComponent<UniWebView>();
		root.SetActive(true);
		return maintain;
	}
}
