using System.Collections.Generic;
using EquipmentShop;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The equipment and shop levels: building the player's shop, the shop page with its rebuild, equipping units,
/// the warehouse, the crystal shop. Content levels: their objects under "/Content", shown in the common UI.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_create_usershop: the elements and the two shop types to pick, the submit, and the confirmation.</summary>
	public static CreateUserShopController CreateUserShop()
	{
		GameObject content = Content();
		content.AddComponent<MemberCreateShop>();
		CreateUserShopController create = content.AddComponent<CreateUserShopController>();
		ShopChoices(content, create.elementTypeButtons, create.shopTypeButtons);
		create.submitButton = MakeButton("BtnSubmit", content).GetComponent<UIButton>();
		create.submitButton.onClick.Add(new EventDelegate(create, "OnSubmit"));
		create.modalWindowController = Make("ModalWindow", content).AddComponent<ModalWindowController>();
		create.confirmWindow = ShopConfirm(content, create, out create.shopType);
		content.SetActive(true);
		return create;
	}

	/// <summary>sc_recreate_usershop: the same choices as building, the rebuild paid with crystals.</summary>
	public static RecreateUserShopController RecreateUserShop()
	{
		GameObject content = Content();
		content.AddComponent<MemberRecreateShop>();
		RecreateUserShopController recreate = content.AddComponent<RecreateUserShopController>();
		ShopChoices(content, recreate.elementTypeButtons, recreate.shopTypeButtons);
		recreate.submitButton = MakeButton("BtnSubmit", content).GetComponent<UIButton>();
		recreate.submitButton.onClick.Add(new EventDelegate(recreate, "OnSubmit"));
		recreate.modalWindowController = Make("ModalWindow", content).AddComponent<ModalWindowController>();
		recreate.confirmWindow = ShopConfirm(content, recreate, out recreate.shopType);
		content.SetActive(true);
		return recreate;
	}

	/// <summary>The five elements' buttons with their icons, and the weapon and armor shop buttons.</summary>
	static void ShopChoices(GameObject content, List<GameObject> elementButtons, List<GameObject> typeButtons)
	{
		GameObject elements = Make("Elements", content);
		foreach (Constants.ElementType element in new[] { Constants.ElementType.Flame, Constants.ElementType.Water, Constants.ElementType.Wind, Constants.ElementType.Earth, Constants.ElementType.Rainbow })
		{
			GameObject button = MakeButton("Btn" + element, elements);
			button.AddComponent<ElementButtonHandler>().elementType = (int)element;
			Make("Icon", button).AddComponent<UITexture>();
			elementButtons.Add(button);
		}
		GameObject types = Make("ShopTypes", content);
		foreach (string type in new[] { "BtnWeapon", "BtnArmor" })
		{
			GameObject button = MakeButton(type, types);
			Make("Background", button).AddComponent<UISprite>();
			typeButtons.Add(button);
		}
	}

	/// <summary>The confirmation of the shop picked: its name, OK sends the request, both buttons close it.</summary>
	static GameObject ShopConfirm(GameObject content, MonoBehaviour controller, out UILabel shopType)
	{
		GameObject window = Make("ConfirmWindow", content);
		window.SetActive(false);
		shopType = Make("Label ShopType", window).AddComponent<UILabel>();
		MakeMessageButton("BtnOK", "ModalWindow.DismissCurrentWindow", window).GetComponent<UIButton>().onClick.Add(new EventDelegate(controller, "SendCreateShopRequest"));
		MakeMessageButton("BtnCancel", "ModalWindow.DismissCurrentWindow", window);
		return window;
	}

	/// <summary>sc_user_eqpt_store: the player's or a friend's shop: its name, the equipment on sale, buying, the rebuild.</summary>
	public static EquipmentShopManager UserEquipmentStore()
	{
		GameObject content = Content();
		NavigationView navigationView = Make("Navigation", content).AddComponent<NavigationView>();
		navigationView.btn_modoru = BackSound(MakeButton("BtnBack", navigationView.gameObject));
		navigationView.btn_RebuildShop = MakeButton("BtnRebuildShop", navigationView.gameObject);
		navigationView.btn_RebuildShop.AddComponent<BtnChangeContent>().contentName = "sc_recreate_usershop";
		navigationView.label_Title = Make("Label Title", navigationView.gameObject).AddComponent<UILabel>();
		NavigationController navigation = navigationView.gameObject.AddComponent<NavigationController>();
		navigation.view = navigationView;

		GameObject list = Make("List", content);
		EquipmentShopListView listView = list.AddComponent<EquipmentShopListView>();
		listView.viewportCamera = Make("Viewport", list).AddComponent<UIDraggableCamera>();
		listView.listRoot = Make("Grid", list).transform;
		listView.listRoot.gameObject.AddComponent<UIGrid>().cellHeight = 120f;
		listView.equipmentShopCellPrefab = Prefabs.EquipmentShopCell();
		EquipmentShopBuyController buy = Make("Buy", content).AddComponent<EquipmentShopBuyController>();
		buy.apiBuyEquip = buy.gameObject.AddComponent<MyEqptStoreBuy>();
		buy.overLimitController = buy.gameObject.AddComponent<OverLimitController>();
		EquipmentShopListController listController = list.AddComponent<EquipmentShopListController>();
		listController.view = listView;
		listController.buyController = buy;
		listController.loader = list.AddComponent<EquipmentIconLoadQueue>();

		EquipmentShopManager manager = content.AddComponent<EquipmentShopManager>();
		manager.navigation = navigation;
		manager.listController = listController;
		content.SetActive(true);
		return manager;
	}

	/// <summary>sc_equipment: a unit's weapon, armor and accessory with the unit's values, and the player's
	/// equipment of a slot's type to choose from. The unit comes from the unit list ("UnitList.Clicked").</summary>
	public static MQEquipmentController Equipment()
	{
		GameObject content = Content();
		content.AddComponent<MemberEquip>();
		MQEquipmentController equipment = content.AddComponent<MQEquipmentController>();
		GameObject info = Make("UnitInfo", content);
		foreach (string type in new[] { "Weapon", "Armor", "Accessory" }) EquipSlot(info, type);
		EqptObjListenerAddValue values = Make("Values", info).AddComponent<EqptObjListenerAddValue>();
		values.baseValueObj = new List<GameObject>();
		values.addValueObj = new List<GameObject>();
		foreach (string value in new[] { "HP", "ATK", "DEF", "SPD" })
		{
			values.baseValueObj.Add(Make("Label " + value, values.gameObject).AddComponent<UILabel>().gameObject);
			values.addValueObj.Add(Make("Label " + value + " Add", values.gameObject).AddComponent<UILabel>().gameObject);
		}

		GameObject list = Make("EqptList", content);
		GameObject grid = Make("Grid", list);
		grid.AddComponent<UIGrid>().cellHeight = 120f;
		EqptListController eqpts = grid.AddComponent<EqptListController>();
		eqpts.listRoot = grid;
		eqpts.prefabEqpt = Prefabs.EqptCell();
		BackSound(MakeMessageButton("BtnBack", "Equipment.OnClickBtnBack", list)).GetComponent<ButtonMessageHandler>().messageValue = "UnitInfo";
		content.SetActive(true);
		return equipment;
	}

	/// <summary>A slot of the unit: equip or change opens the list of its type, unequip sends it empty; the name of what it wears.</summary>
	static void EquipSlot(GameObject info, string type)
	{
		GameObject slot = Make(type, info);
		EqptPosStatusController status = slot.AddComponent<EqptPosStatusController>();
		status.messageName = "EquipPosStatus.Upate" + type;
		status.btnEquipGameObj = MakeMessageButton("BtnEquip", "Equipment.Show" + type + "List", slot);
		status.btnChangeGameObj = MakeMessageButton("BtnChange", "Equipment.Show" + type + "List", slot);
		status.btnUnequipGameObj = MakeMessageButton("BtnUnequip", "Equipment.OnClickUnequip", slot);
		status.btnUnequipGameObj.GetComponent<ButtonMessageHandler>().messageValue = type;
		status.attributeBackgroundGameObj = Make("Attribute", slot);
		GameObject name = Make("Label Name", status.attributeBackgroundGameObj);
		name.AddComponent<UILabel>();
		EqptObjListenerLabel label = name.AddComponent<EqptObjListenerLabel>();
		label.messageName = status.messageName;
		label.usingFieldName = "name";
	}

	/// <summary>sc_military_division: the warehouse: a tab per equipment type, the count and capacity, the list with its sell buttons.</summary>
	public static MilitaryDivision.MilitaryDivisionController MilitaryDivision()
	{
		GameObject content = Content();
		MilitaryDivision.TabController tabs = Make("Tabs", content).AddComponent<MilitaryDivision.TabController>();
		tabs.weaponTab = MakeButton("TabWeapon", tabs.gameObject).GetComponent<UIButton>();
		tabs.armorTab = MakeButton("TabArmor", tabs.gameObject).GetComponent<UIButton>();
		tabs.accessoryTab = MakeButton("TabAccessory", tabs.gameObject).GetComponent<UIButton>();
		MilitaryDivision.MilitaryDivisionView view = Make("Tip", content).AddComponent<MilitaryDivision.MilitaryDivisionView>();
		view.tipTitleLabel = Make("Label Title", view.gameObject).AddComponent<UILabel>();
		view.tipCountLabel = Make("Label Count", view.gameObject).AddComponent<UILabel>();

		GameObject list = Make("List", content);
		MilitaryDivision.ListView listView = list.AddComponent<MilitaryDivision.ListView>();
		listView.draggableCamera = Make("Viewport", list).AddComponent<UIDraggableCamera>();
		listView.listRoot = Make("Grid", list).transform;
		listView.listGrid = listView.listRoot.gameObject.AddComponent<UIGrid>();
		listView.listGrid.cellHeight = 120f;
		MilitaryDivision.ListController listController = list.AddComponent<MilitaryDivision.ListController>();
		listController.view = listView;
		listController.sellController = list.AddComponent<MilitaryDivision.SellEquipmentController>();
		listController.cellPrefab = Prefabs.EquipListItem();

		MilitaryDivision.MilitaryDivisionController division = content.AddComponent<MilitaryDivision.MilitaryDivisionController>();
		division.tabCtrl = tabs;
		division.listCtrl = listController;
		division.view = view;
		content.SetActive(true);
		return division;
	}

	/// <summary>sc_crystal_shop: what crystals buy (recoveries, capacity extensions) from the pool "Shopping Mall",
	/// the player's crystals, and the button to the crystal store.</summary>
	public static Mall.ShoppingMallController CrystalShop()
	{
		GameObject content = Content();
		PathologicalGames.SpawnPool pool = Make("Pool", content).AddComponent<PathologicalGames.SpawnPool>();
		pool.poolName = "Shopping Mall";
		pool.prefabList.Add(Prefabs.MallListCommodity().transform);
		Mall.ShoppingMallController mall = content.AddComponent<Mall.ShoppingMallController>();
		mall.listCamera = Make("Viewport", content).AddComponent<UIDraggableCamera>().transform;
		mall.uiGrid = Make("Grid", content).AddComponent<UIGrid>();
		mall.uiGrid.cellHeight = 120f;
		mall.rootItemList = mall.uiGrid.transform;
		mall.labelCrystal = Make("Label Crystal", content).AddComponent<UILabel>();
		MakeButton("BtnCrystalStore", content).GetComponent<UIButton>().onClick.Add(new EventDelegate(mall, "DisplayCrystalShop"));
		content.SetActive(true);
		return mall;
	}
}
