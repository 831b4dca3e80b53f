using System.Collections.Generic;
using Summon;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The summon levels: the summon screen (the type select, the lotteries' carousel with their banners and the
/// panel to draw, the ad banner, the line-up, the detail page) and the tip page a first visit is sent to.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_summon_list: what the player sees stands under "/Content/View", which a draw hides while its
	/// effect plays.</summary>
	public static SummonManager SummonList()
	{
		GameObject content = Content();
		GameObject view = Make("View", content);
		SummonManager manager = content.AddComponent<SummonManager>();
		manager.api_lottery = Make("APILotteryList", content).AddComponent<LotteryList>();
		Make("BannerLoader", content).AddComponent<BannerLoader>();

		manager.marquee = Make("Marquee", view).AddComponent<QuestStory.QuestStoryMarqueeView>();
		manager.marquee.marqueeLabel = Make("Label", manager.marquee.gameObject).AddComponent<UILabel>();

		// the line-up's centered unit, by name
		manager.unitDetailGO = Make("UnitDetail", view);
		manager.unitDetailGO.SetActive(false);
		UnitDataItemLabel unitName = Make("Label Name", manager.unitDetailGO).AddComponent<UnitDataItemLabel>();
		unitName.gameObject.AddComponent<UILabel>();
		unitName.messageName = "UnitList.SummonLineUp";
		unitName.usingFieldName = "unit_name";

		GameObject select = Make("SelectType", view);
		SelectSummonTypeView selectView = select.AddComponent<SelectSummonTypeView>();
		selectView.ipButton = MakeButton("BtnBrand", select).transform;
		selectView.ipBackground = selectView.ipButton.GetComponent<UISprite>();
		selectView.mixButton = MakeButton("BtnMix", select).transform;
		selectView.mixBackground = selectView.mixButton.GetComponent<UISprite>();
		manager.selectSummonType = select.AddComponent<SelectSummonTypeController>();
		manager.selectSummonType.view = selectView;

		manager.summonLottery = SummonLottery(view, content);
		manager.adBanner = Make("ADBanner", view).AddComponent<ADBannerController>();
		manager.adBanner.view = Make("View", manager.adBanner.gameObject).AddComponent<AdBannerView>();
		manager.adBanner.view.banner = MakeButton("Banner", manager.adBanner.view.gameObject).AddComponent<UITexture>();
		manager.lineUp = LineUp(view);

		GameObject detail = Make("Detail", view);
		SummonLotteryDetailView detailView = detail.AddComponent<SummonLotteryDetailView>();
		detailView.uniWebView = Make("WebView", detail).AddComponent<UniWebView>();
		detailView.backButton = BackSound(MakeButton("BtnBack", detail));
		manager.lotteryDetail = detail.AddComponent<SummonLotteryDetailController>();
		manager.lotteryDetail.view = detailView;

		// the UI root's scale for a screen 960 pixels high
		content.transform.localScale = Vector3.one * (2f / 960f);
		content.SetActive(true);
		return manager;
	}

	/// <summary>The lottery panel: the carousel of the type's boxes, the buttons to draw one or ten, the balance;
	/// the draw's requests stand beside the view, which the draw hides while its effect plays.</summary>
	static SummonLotteryController SummonLottery(GameObject parent, GameObject content)
	{
		GameObject panel = Make("Lottery", parent);
		SummonLotteryView view = panel.AddComponent<SummonLotteryView>();
		view.oneGachaButton = MoneyButton("BtnOne", panel);
		view.tenGachaButton = MoneyButton("BtnTen", panel);
		Make("Label", view.tenGachaButton).AddComponent<UILabel>();
		view.backButton = BackSound(MakeButton("BtnBack", panel));
		view.incomeButton = MakeButton("BtnIncome", panel);
		view.detailButton = MakeButton("BtnDetail", panel);
		view.moneyTypeCoin = Make("MoneyCoin", panel);
		view.moneyTypeCoin.AddComponent<UISprite>();
		view.moneyTypeDiamond = Make("MoneyDiamond", panel);
		view.moneyTypeDiamond.AddComponent<UISprite>();
		view.leftTip = MakeButton("BtnLeft", panel);
		view.rightTip = MakeButton("BtnRight", panel);
		view.memberMoneyLabel = Make("Label Money", panel).AddComponent<UILabel>();
		MakeButton("BtnStepSheet", panel).AddComponent<BtnNextScene>().nextSceneName = "sc_summon_puzzle";

		GameObject scroll = Make("List", panel);
		// the list's root is the panel that scrolls, as the view moves it back by its position
		GameObject grid = Make("Grid", scroll);
		grid.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 550f, 300f);
		LotteryListView list = panel.AddComponent<LotteryListView>();
		list.draggablePanel = grid.AddComponent<UIDraggablePanel>();
		list.draggablePanel.scale = new Vector3(1f, 0f, 0f);
		list.listRoot = grid.transform;
		list.centerOnChild = grid.AddComponent<VELNELIXCenterOnChild>();
		list.cycle = grid.AddComponent<CycleUI>();
		list.listPrefab = Prefabs.LotteryBanner();

		SummonLotteryController controller = panel.AddComponent<SummonLotteryController>();
		controller.view = view;
		controller.listController = panel.AddComponent<LotteryListController>();
		controller.listController.view = list;
		GameObject draw = Make("APIDraw", content);
		draw.SetActive(false);
		Summon.PurchaseController purchase = draw.AddComponent<Summon.PurchaseController>();
		purchase.summonAtlas = draw.AddComponent<UIAtlas>();
		purchase.api_memberLotteryDrawBox = draw.AddComponent<MemberLotteryDrawBox>();
		purchase.api_memberLotteryDrawBoxPack = draw.AddComponent<MemberLotteryDrawBoxPack>();
		purchase.api_memberLotteryDrawBox.apiShowUnit = purchase.api_memberLotteryDrawBoxPack.apiShowUnit = draw.AddComponent<ShowUnit>();
		draw.SetActive(true);
		controller.purchaseController = purchase;
		return controller;
	}

	/// <summary>A draw button: its cost as a crystal or a friend point picture.</summary>
	static GameObject MoneyButton(string name, GameObject parent)
	{
		GameObject button = MakeButton(name, parent);
		BtnSummonMoneyIconHandler icon = button.AddComponent<BtnSummonMoneyIconHandler>();
		icon.spriteDiamond = Make("Crystal", button).AddComponent<UISprite>();
		icon.spriteFP = Make("FriendPoint", button).AddComponent<UISprite>();
		return button;
	}

	/// <summary>The line-up: the box's units of one rarity side by side, the rarity buttons (named by rarity), the stars.</summary>
	static LineUpController LineUp(GameObject parent)
	{
		GameObject panel = Make("LineUp", parent);
		LineUpView view = panel.AddComponent<LineUpView>();
		view.backButton = BackSound(MakeButton("BtnBack", panel));
		view.leftTip = MakeButton("BtnLeft", panel);
		view.rightTip = MakeButton("BtnRight", panel);
		view.rarityButtons = new List<GameObject>();
		view.stars = new List<GameObject>();
		for (int rarity = 3; rarity <= 5; rarity++) view.rarityButtons.Add(MakeButton(rarity.ToString(), panel));
		for (int i = 1; i <= 5; i++) view.stars.Add(Make("Star" + i, panel));
		view.loadingGO = Make("Loading", panel);
		view.downloadView = Make("Download", panel).AddComponent<DownloadView>();
		view.downloadView.progressLabel = view.downloadView.gameObject.AddComponent<UILabel>();

		GameObject scroll = Make("List", panel);
		scroll.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 550f, 600f);
		LineUpListView list = panel.AddComponent<LineUpListView>();
		list.draggablePanel = scroll.AddComponent<UIDraggablePanel>();
		GameObject grid = Make("Grid", scroll);
		list.listRoot = grid.transform;
		list.centerOnChild = grid.AddComponent<VELNELIXCenterOnChild>();
		list.listPrefab = Prefabs.LineUpUnit();

		LineUpController controller = panel.AddComponent<LineUpController>();
		controller.view = view;
		controller.listController = panel.AddComponent<LineUpListController>();
		controller.listController.view = list;
		controller.loader = panel.AddComponent<LineUpLoader>();
		controller.api_LotteryLineUp = panel.AddComponent<LotteryLineUp>();
		controller.api_ShowUnit = panel.AddComponent<ShowUnit>();
		return controller;
	}

	/// <summary>sc_tipof_summon: the summon's tip page, shown on the first visit; its button goes on to the summons.</summary>
	public static GameObject TipOfSummon()
	{
		GameObject content = Content();
		Make("Tip", content).AddComponent<UILabel>();
		MakeButton("BtnNext", content).AddComponent<BtnNextScene>().nextSceneName = "sc_summon_list";
		content.SetActive(true);
		return content;
	}

	/// <summary>sc_summon_puzzle: the event step sheet as the last draw left it, four by four; back to the summons.</summary>
	public static SummonPuzzleController SummonPuzzle()
	{
		GameObject content = Content();
		GameObject sheet = Make("StepSheet", content);
		sheet.AddComponent<MemberLotteryDrawBox>();
		SummonPuzzleController puzzle = sheet.AddComponent<SummonPuzzleController>();
		puzzle.puzzleRoot = Make("Pieces", sheet);
		puzzle.prefabPuzzle = Prefabs.PuzzlePiece();
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnNextScene>().nextSceneName = "sc_summon_list";
		content.SetActive(true);
		return puzzle;
	}
}
