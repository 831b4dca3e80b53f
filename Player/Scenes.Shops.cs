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
		navigationView.btn_modoru = MakeButton("BtnBack", navigationView.gameObject);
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
}
