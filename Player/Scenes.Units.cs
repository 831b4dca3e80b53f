using GALVOVAN.ViewUnitList;
using UnityEngine;

/// <summary>
/// The unit pages: the unit list with its sort and filter dialog and the unit's detail. The player's units are
/// shown by the unit list manager's list (made with the preloader, kept for the whole game) through the viewport
/// that each unit page marks with its two corners.
/// </summary>
public static partial class Scenes
{
	/// <summary>The unit list manager's list: the view that places the icons and the viewport it shows them in.</summary>
	static UnitListController UnitListController(GameObject manager)
	{
		GameObject list = Make("UnitList", manager);
		list.SetActive(false);
		UnitListView view = list.AddComponent<UnitListView>();
		view.rootUnitList = Make("Root", list).transform;
		view.preparationRoot = Make("Preparation", list).transform;
		view.partyRemoveIconPrefab = Prefabs.PartyRemoveIcon();
		UnitListViewportSetup viewport = list.AddComponent<UnitListViewportSetup>();
		viewport.uiViewport = list.AddComponent<UIViewport>();
		viewport.viewCamera = list.AddComponent<Camera>();
		viewport.uiCamera = list.AddComponent<UICamera>();
		viewport.draggableCamera = list.AddComponent<NEDUIDraggableCamera>();
		UnitListController controller = list.AddComponent<UnitListController>();
		controller.view = view;
		manager.GetComponent<UnitListManager>().unitListController = controller;
		list.SetActive(true);
		return controller;
	}

	/// <summary>The corners of the place where a unit page shows the unit list.</summary>
	static void Viewport(GameObject content)
	{
		Make("ViewportTopLeft", content).tag = "ViewportTopLeft";
		Make("ViewportBottomRight", content).tag = "ViewportBottomRight";
	}

	/// <summary>A label that shows what the message carries.</summary>
	static UILabel MessageLabel(GameObject parent, string name, string message)
	{
		GameObject go = Make(name, parent);
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<UILabelHandler>().messageName = message;
		return label;
	}

	/// <summary>sc_unit: the player's units, their count, the sort and filter dialog, the unit's detail.</summary>
	public static GameObject UnitList()
	{
		GameObject content = Content();
		Viewport(content);
		MessageLabel(content, "Label Count", "UnitList.UpdateUnitCount");
		FilterAndSortDialog(content);
		UnitDetail(content);
		content.AddComponent<UnitListSceneController>().apiShowUnit = content.AddComponent<ShowUnit>();
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.DECK;
		content.SetActive(true);
		return content;
	}

	/// <summary>The sort and filter dialog: a button per element and per field, the chosen ones not pressable; the choice
	/// is applied on confirm.</summary>
	static void FilterAndSortDialog(GameObject parent)
	{
		GameObject dialog = Make("DialogFilterAndSort", parent);
		dialog.AddComponent<DialogFilterAndSortHandler>();
		foreach (string element in new[] { "None", "Flame", "Water", "Wind", "Earth", "Rainbow", "Dark" })
		{
			GameObject filter = MakeMessageButton("Filter " + element, "DialogFilterAndSort.SetFilterName", dialog);
			filter.GetComponent<ButtonMessageHandler>().messageValue = element;
			FilterMark(filter, element);
		}
		foreach (string field in new[] { "member_unit_id", "unit_level", "rarity", "cost", "hp", "attack", "defense", "speed" })
		{
			GameObject sort = MakeMessageButton("Sort " + field, "DialogFilterAndSort.SetSortName", dialog);
			sort.GetComponent<ButtonMessageHandler>().messageValue = field;
			foreach (string change in new[] { "Enable", "Disable" })
			{
				BtnEnableMsgValueListener mark = sort.AddComponent<BtnEnableMsgValueListener>();
				mark.messageName = "DialogFilterAndSort." + change + "ButtonSort";
				mark.messageValue = field;
				mark.enable = change == "Enable";
			}
		}
		MakeMessageButton("BtnConfirm", "DialogFilterAndSort.OnClickConfirm", dialog);
		MakeMessageButton("BtnCancel", "DialogFilterAndSort.Cancel", dialog);
		BtnFilterAndSortHandler status = MakeButton("BtnFilterAndSort", parent).AddComponent<BtnFilterAndSortHandler>();
		status.spriteFilter = status.GetComponent<UISprite>();
		status.labelSort = Make("Label Sort", status.gameObject).AddComponent<UILabel>();
	}

	/// <summary>A filter button of a dialog: it can't be pressed while its element is the one chosen.</summary>
	static void FilterMark(GameObject button, string element)
	{
		foreach (string change in new[] { "Enable", "Disable" })
		{
			BtnEnableMsgElemTypeListener mark = button.AddComponent<BtnEnableMsgElemTypeListener>();
			mark.messageName = "DialogFilterAndSort." + change + "ButtonFilter";
			mark.elementType = (Constants.ElementType)System.Enum.Parse(typeof(Constants.ElementType), element);
			mark.enable = change == "Enable";
		}
	}

	/// <summary>A unit's detail, as the unit page and the top page hold it: the values that "UnitList.Selected" carries,
	/// the stats with the equipment's additions, the leader skill and the protect button with its lock mark that
	/// UnitDetailHandler shows; "UnitList.DisplayProfile" slides it in and out (it stays active, so its labels receive
	/// each selection).</summary>
	static GameObject UnitDetail(GameObject parent)
	{
		GameObject detail = Make("UnitDetail", parent);
		detail.transform.localPosition = new Vector3(900f, 0f, 0f);
		foreach (string field in new[] { "unit_name", "unit_level", "max_unit_level", "rarity", "cost", "skill_name", "skill_level" })
		{
			UnitDataItemLabel label = Make("Label " + field, detail).AddComponent<UnitDataItemLabel>();
			label.messageName = "UnitList.Selected";
			label.usingFieldName = field;
		}
		UnitDataItemEqptAddValue stats = detail.AddComponent<UnitDataItemEqptAddValue>();
		stats.baseValueObj = new System.Collections.Generic.List<GameObject>();
		stats.addValueObj = new System.Collections.Generic.List<GameObject>();
		foreach (string stat in new[] { "HP", "Attack", "Defense", "Speed" })
		{
			stats.baseValueObj.Add(Make("Label " + stat, detail));
			stats.baseValueObj[stats.baseValueObj.Count - 1].AddComponent<UILabel>();
			stats.addValueObj.Add(Make("Label " + stat + " Add", detail));
			stats.addValueObj[stats.addValueObj.Count - 1].AddComponent<UILabel>();
		}
		// what UnitDetailHandler's select process shows of the selected unit: element, author, leader skill, protection
		Make("Element Image", detail).AddComponent<UISprite>();
		GameObject status = Make("Right Status", Make("Text Attribute", Make("Attribute", detail)));
		Make("Author", status).AddComponent<UILabel>();
		Make("Title Name", status).AddComponent<UILabel>();
		GameObject leaderSkill = Make("Leader Skill", Make("Paramters", detail));
		Make("Label Leader Skill", leaderSkill).AddComponent<UILabel>();
		Make("Label Leader Skill Desription", leaderSkill).AddComponent<UILabel>();
		GameObject protect = MakeButton("Button Set Protected", Make("Top Area", detail));
		protect.AddComponent<UnitProtectBtnHandler>();
		MessageLabel(protect, "Label", "UnitList.UpdateProtectedState");
		GameObject background = Make("Background", protect);
		background.AddComponent<UISprite>();
		background.AddComponent<UISpriteHandler>().messageName = "UnitList.UpdateProtectedIcon";
		GameObject lockMark = Make("Sprite Lock", protect);
		lockMark.AddComponent<UISprite>();
		lockMark.AddComponent<UISpriteHandler>().messageName = "UnitList.UpdateLockState";
		detail.AddComponent<UnitDetailHandler>().type = UnitDetailHandler.DetailType.Selected;
		Make("APISetUnitProtected", detail).AddComponent<Velnelix.ServerAccess.APISetUnitProtected>();
		BackSound(MakeMessageButton("BtnClose", "UnitList.DisplayProfile", detail)).GetComponent<ButtonMessageHandler>().messageValue = "false";
		TweenPosition tween = detail.AddComponent<TweenPosition>();
		tween.enabled = false;
		tween.from = detail.transform.localPosition;
		tween.to = Vector3.zero;
		tween.duration = 0.3f;
		TweenMessageHandler display = detail.AddComponent<TweenMessageHandler>();
		display.messageName = "UnitList.DisplayProfile";
		display.tweener = tween;
		return detail;
	}

	/// <summary>sc_sell: the units to sell are chosen on the list; the total price and the count of chosen units show.</summary>
	public static GameObject Sell()
	{
		GameObject content = Content();
		Viewport(content);
		MessageLabel(content, "Label Count", "UnitList.UpdateUnitCount");
		MessageLabel(content, "Label Total Price", "UnitSell.UpdateTotalPrice");
		MessageLabel(content, "Label Selling Count", "UnitSell.UpdateSellingUnitCount");
		MakeMessageButton("BtnSell", "UnitSell.Sell", content).AddComponent<BtnEnableHandler>().messageName = "UnitSell.EnableSellButton";
		MakeMessageButton("BtnCancel", "UnitSell.Cancel", content);
		content.AddComponent<Velnelix.ServerAccess.Sell>();
		content.AddComponent<UnitSellController>().apiShowUnit = content.AddComponent<ShowUnit>();
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.DECK;
		content.SetActive(true);
		return content;
	}

	/// <summary>sc_party: the parties, one slide each, the units to put in the chosen slot below; leaving saves them.</summary>
	public static MQPartyEditor Party()
	{
		GameObject content = Content();
		Viewport(content);
		MessageLabel(content, "Label Count", "UnitList.UpdateUnitCount");
		GameObject main = Make("MainPanel", content);
		GameObject slider = Make("Slider", main);
		MQPartySliderHandler sliderHandler = slider.AddComponent<MQPartySliderHandler>();
		sliderHandler.partySlidePrefab = Prefabs.PartySlide();
		content.AddComponent<Velnelix.ServerAccess.APIPartiesUpdate>();
		MQPartyEditor editor = content.AddComponent<MQPartyEditor>();
		editor.apiShowUnit = content.AddComponent<ShowUnit>();
		editor.mainPanel = main;
		editor.partySliderHandler = sliderHandler;
		editor.targetPartySlotLabel = Make("Label Slot", main).AddComponent<UILabel>();
		editor.targetPartyNameLabel = Make("Label Name", main).AddComponent<UILabel>();
		sliderHandler.nextButton = MakeButton("BtnNext", main).GetComponent<UIButton>();
		sliderHandler.nextButton.onClick.Add(new EventDelegate(editor, "LoadNextTarget"));
		sliderHandler.prevButton = MakeButton("BtnPrev", main).GetComponent<UIButton>();
		sliderHandler.prevButton.onClick.Add(new EventDelegate(editor, "LoadPrevTarget"));

		GameObject name = Make("BtnPartyName", main);
		name.AddComponent<UILabel>();
		name.AddComponent<BoxCollider>();
		editor.nameHldr = name.AddComponent<ButtonPartyNameHandler>();
		editor.nameHldr.partyEdit = editor;
		GameObject input = Make("NameInput", main);
		editor.nameHldr.nameInput = input.AddComponent<UIInput>();
		editor.nameHldr.nameInput.label = editor.targetPartyNameLabel;
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.DECK;
		content.SetActive(true);
		return editor;
	}

	/// <summary>An object that the message shows or hides.</summary>
	static GameObject Shown(GameObject parent, string name, string message, bool active)
	{
		GameObject go = Make(name, parent);
		go.SetActive(active);
		GameObjectActiveHandler display = Make(name + " Display", parent).AddComponent<GameObjectActiveHandler>();
		display.messageName = message;
		display.gameObjs = new[] { go };
		return go;
	}

	/// <summary>sc_powerup: a base unit, then its materials are chosen on the list, which the skill filter narrows to the
	/// base unit's skill; the new level and skill level, the experience and skill experience still needed and their gauges
	/// show; the synthesis plays its animation, then the result until the player taps.</summary>
	public static MQPowerUpController PowerUp()
	{
		GameObject content = Content();
		Viewport(content);
		MessageLabel(content, "Label Count", "UnitList.UpdateUnitCount");

		GameObject detail = Shown(content, "DetailPanel", "UnitPowerUp.DisplayPowerUpPanel", false);
		GameObject level = Make("Label Level", detail);
		level.AddComponent<UILabel>();
		level.AddComponent<CurMaxLabelHandler>().messageName = "UnitPowerUp.UpdateLevelCurMax";
		MessageLabel(detail, "Label Short Exp", "UnitPowerUp.UpdateShortExp");
		GameObject skillLevel = Make("Label Skill Level", detail);
		skillLevel.AddComponent<UILabel>();
		skillLevel.AddComponent<CurMaxLabelHandler>().messageName = "UnitPowerUp.UpdateSkillLevelCurMax";
		MessageLabel(detail, "Label Short Skill Exp", "UnitPowerUp.UpdateShortSkillExp");
		ExpGauge(detail, "Exp Slider", "PowerUp Exp Slider");
		ExpGauge(detail, "Skill Exp Slider", "PowerUp Skill Exp Slider");
		MakeMessageButton("BtnSynthesize", "UnitPowerUp.Synthesize", detail).AddComponent<BtnEnableHandler>().messageName = "UnitPowerUp.UpdateBtnSynthesizeStatus";
		MakeMessageButton("BtnCancel", "UnitPowerUp.Cancel", detail);

		GameObject anim = Make("PowerUpAnim", content);
		GameObject baseUnit = Make("BaseUnit", anim);
		PowerUpAnimController animController = anim.AddComponent<PowerUpAnimController>();
		animController.baseUnit = baseUnit;
		for (int i = 0; i < 5; i++)
		{
			GameObject material = Make("Material" + (i + 1), anim);
			material.transform.localPosition = new Vector3(-240f + 120f * i, -200f, 0f);
			animController.listMaterials.Add(material);
		}

		GameObject result = Make("Result", content);
		UnitDataItemLabel newLevel = Make("Label Level", result).AddComponent<UnitDataItemLabel>();
		newLevel.messageName = "UnitList.Selected";
		newLevel.usingFieldName = "unit_level";
		MakeMessageButton("TapArea", "UnitPowerUp.Tap", Shown(result, "Touch", "UnitPowerUp.DisplaySynthesizeResult", false));

		// the materials of the base unit's skill only, and all units again
		MakeButton("BtnSkillFilter", content).AddComponent<BtnUnitListSkillFilter>();
		MakeButton("BtnFilterAll", content).AddComponent<BtnUnitListElementFilter>().elementType = -1;

		GameObject camera = Make("UnitListCamera", content);
		MQPowerUpController powerUp = content.AddComponent<MQPowerUpController>();
		powerUp.apiShowUnit = content.AddComponent<ShowUnit>();
		powerUp.apiCombineHandler = content.AddComponent<PowerUpApiCombineHandler>();
		powerUp.marqueeSelectBase = Make("MarqueeSelectBase", content);
		powerUp.marqueeSelectMaterial = Make("MarqueeSelectMaterial", content);
		powerUp.unitListCamera = camera.AddComponent<NEDUIDraggableCamera>();
		powerUp.tweenUnitListCamera = camera.AddComponent<TweenPosition>();
		powerUp.tweenUnitListCamera.enabled = false;
		powerUp.tweenDetailPanelCamera = Make("DetailPanelCamera", content).AddComponent<TweenPosition>();
		powerUp.tweenDetailPanelCamera.enabled = false;
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.DECK;
		content.SetActive(true);
		return powerUp;
	}

	/// <summary>An experience gauge that the power-up finds by its tag: the current value's slider with its foreground
	/// sprite and the new value's slider, which "ExpDiffSlider.PlayAnim" moves.</summary>
	static void ExpGauge(GameObject parent, string name, string tag)
	{
		GameObject gauge = Make(name, parent);
		gauge.tag = tag;
		ExpDiffSliderController controller = gauge.AddComponent<ExpDiffSliderController>();
		controller.curValueSliderHandler = Make("Slider Current", gauge).AddComponent<SliderHandler>();
		controller.curValueUISlider = controller.curValueSliderHandler.GetComponent<UISlider>();
		controller.spriteCurValueForeground = Make("Foreground", controller.curValueUISlider.gameObject).AddComponent<UISprite>();
		controller.curValueUISlider.foreground = controller.spriteCurValueForeground.transform;
		controller.newValueSliderHandler = Make("Slider New", gauge).AddComponent<SliderHandler>();
		controller.newValueUISlider = controller.newValueSliderHandler.GetComponent<UISlider>();
		controller.newValueUISlider.foreground = Make("Foreground", controller.newValueUISlider.gameObject).AddComponent<UISprite>().transform;
	}

	/// <summary>A panel's slide: the message plays it in or out, and when it ends the page goes on to its next content.</summary>
	static void Slide(GameObject parent, string name, string message)
	{
		GameObject slide = Make(name, parent);
		TweenPosition tween = slide.AddComponent<TweenPosition>();
		tween.enabled = false;
		tween.from = new Vector3(900f, 0f, 0f);
		tween.to = Vector3.zero;
		tween.duration = 0.3f;
		TweenMessageHandler player = slide.AddComponent<TweenMessageHandler>();
		player.messageName = message;
		player.tweener = tween;
		player.sendDisplayNextContentMessage = true;
	}

	/// <summary>sc_evolution: a unit that can evolve is chosen on the list; its detail (loaded then) shows the evolved
	/// form and the materials; the evolution plays its animation and the unit is replaced.</summary>
	public static MQEvolutionController Evolution()
	{
		GameObject content = Content();
		Viewport(content);
		MessageLabel(content, "Label Count", "UnitList.UpdateUnitCount");
		Slide(content, "UnitListSlide", "UnitList.DisplayList");
		Slide(content, "EvolutionPanelSlide", "Evolution.DisplayEvolutionPanel");
		foreach (string part in new[] { "DetailPanel", "MovieModel" })
		{
			CreateResPrefabHandler loader = Make("Load" + part, content).AddComponent<CreateResPrefabHandler>();
			loader.messageName = part == "DetailPanel" ? "EvolutionSubLoading.LoadDetailPanel" : "EvolutionSubLoading.LoadMovieModel";
			loader.resFilePath = part == "DetailPanel" ? "Prefab/Evolution/Evolution Detail Panel" : "Prefab/Evolution/Evolution Model MQ";
			loader.parent = content;
		}
		GameObject anim = Make("3.Anim Panel", content);
		EvolutionAnimController animController = anim.AddComponent<EvolutionAnimController>();
		animController.baseUnit = Make("BaseUnit", anim);
		GameObject result = Make("Result", content);
		foreach (string field in new[] { "unit_level", "rarity" })
		{
			UnitDataItemLabel label = Make("Label " + field, result).AddComponent<UnitDataItemLabel>();
			label.messageName = "UnitList.Selected";
			label.usingFieldName = field;
		}
		MakeMessageButton("TapArea", "CommonUI.DisplayNextContent", Shown(result, "Touch", "Evolution.ShowResult", false));

		MQEvolutionController evolution = content.AddComponent<MQEvolutionController>();
		evolution.apiShowUnit = content.AddComponent<ShowUnit>();
		evolution.apiEvolution = content.AddComponent<Velnelix.ServerAccess.Evolution>();
		evolution.marqueeSelectBase = Make("MarqueeSelectBase", content);
		evolution.marqueeSelectMaterial = Make("MarqueeSelectMaterial", content);
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.DECK;
		content.SetActive(true);
		return evolution;
	}

	/// <summary>sc_tipof_upgrade, sc_tipof_evolution: the page's tip, shown on the first visit, in a web view in the
	/// player's language; closing it goes back to the page.</summary>
	public static HelpController TipOf(string page, string backScene)
	{
		GameObject content = Content();
		UniWebView webView = Make("WebView", content).AddComponent<UniWebView>();
		webView.loadOnStart = true;
		HelpController tip = content.AddComponent<HelpController>();
		tip.uniWebView = webView;
		tip.url = "http://help.example/webview/{0}/" + page + "/";
		tip.backSceneName = backScene;
		content.SetActive(true);
		return tip;
	}

	/// <summary>sc_party_select: added over the top page; each party's units in a row, and the button to edit them.</summary>
	public static GameObject PartySelect()
	{
		GameObject root = Make("PartySelect");
		root.SetActive(false);
		for (int slot = 1; slot <= 10; slot++)
		{
			GameObject row = Make("Party" + slot, root);
			TextureUnitPartySelect[] texs = new TextureUnitPartySelect[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject unit = Make("Unit" + (i + 1), row);
				TextureUnitPartySelect tex = unit.AddComponent<TextureUnitPartySelect>();
				tex.index = (DataMemberParty.Item.MemberUnitIndex)i;
				tex.icon = Make("Icon", unit).AddComponent<VELNELIXUnitLoadToTexture>();
				tex.icon.self = tex.icon.gameObject.AddComponent<UITexture>();
				tex.TextureElementFR = Make("Frame", unit).AddComponent<UITexture>();
				tex.TextureElementBG = Make("Background", unit).AddComponent<UITexture>();
				GameObject level = Make("Level", unit);
				tex.level = level.AddComponent<LevelDisplay>();
				tex.level.obj_level = Make("Number", level);
				tex.level.sp_Level_Max = Make("Max", level).AddComponent<UISprite>();
				tex.level.sp_Level_digit_1 = Make("Digit1", tex.level.obj_level).AddComponent<UISprite>();
				tex.level.sp_Level_digit_2 = Make("Digit2", tex.level.obj_level).AddComponent<UISprite>();
				tex.level.sp_Level_digit_3 = Make("Digit3", tex.level.obj_level).AddComponent<UISprite>();
				tex.level.grid = tex.level.obj_level.AddComponent<UIGrid>();
				texs[i] = tex;
			}
			PanelUnitPartySelect panel = row.AddComponent<PanelUnitPartySelect>();
			panel.party_slot = slot;
			panel.texs = texs;
		}
		MakeButton("BtnEdit", root).AddComponent<BtnChangeContent>().contentName = VELNELIX.SCENE.PARTY;
		root.SetActive(true);
		return root;
	}
}
