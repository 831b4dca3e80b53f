using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>The shops' prefabs: the crystal store, opened from the quest, summon, PvP, battle and the shops.</summary>
public static partial class Prefabs
{
	static void RegisterShops()
	{
		GameObject store = Prefab("Prefab/common/DiamondShop");
		ViewDiamondItemList view = store.AddComponent<ViewDiamondItemList>();
		view.itemGrid = Child(store, "Grid").AddComponent<UIGrid>();
		view.itemGrid.cellHeight = 100f;
		view.itemCellPrefab = DiamondItemCell();
		view.purchaseController = store.AddComponent<PurchaseController>();
		view.purchaseController.api = store.AddComponent<APIPurchase>();
		view.purchaseController.androidAPI = store.AddComponent<APIPurchaseAndroid>();
		view.closeButton = Scenes.MakeButton("BtnClose", store);
		// the billing service's failure, shown over the list
		GameObject failed = Child(store, "Label PurchaseFailed");
		failed.AddComponent<UILabel>().text = "Purchase failed.";
		failed.SetActive(false);
		GameObjectActiveHandler showFailed = store.AddComponent<GameObjectActiveHandler>();
		showFailed.messageName = "DiamondShop.PurchaseFailed";
		showFailed.ifSwitch = true;
		showFailed.gameObjs = new[] { failed };
	}

	/// <summary>A crystal pack's cell: its count, its price and the button that buys it.</summary>
	static GameObject DiamondItemCell()
	{
		GameObject cell = Host.CreatePrefab("DiamondItemCell");
		DiamondItemCellHandler handler = cell.AddComponent<DiamondItemCellHandler>();
		handler.CountLabel = Child(cell, "Label Count").AddComponent<UILabel>();
		handler.moneyLabel = Child(cell, "Label Money").AddComponent<UILabel>();
		handler.buyButton = Scenes.MakeButton("BtnBuy", cell).GetComponent<UIButton>();
		return cell;
	}
}

public static partial class Prefabs
{
	/// <summary>A cell of the equipment shop: name, level, effect, description, icon, prices, and the buy button.</summary>
	public static GameObject EquipmentShopCell()
	{
		GameObject cell = Host.CreatePrefab("EquipmentShopCell");
		EquipmentShopCellHandler handler = cell.AddComponent<EquipmentShopCellHandler>();
		handler.nameLabel = Child(cell, "Label Name").AddComponent<UILabel>();
		handler.levelLabel = Child(cell, "Label Level").AddComponent<UILabel>();
		handler.effectLabel = Child(cell, "Label Effect").AddComponent<UILabel>();
		handler.descriptionLabel = Child(cell, "Label Description").AddComponent<UILabel>();
		handler.iconHandler = Child(cell, "Icon").AddComponent<EqptImageHandler>();
		handler.moneyIcon = Child(cell, "Money Icon").AddComponent<UISprite>();
		handler.moneyPrice = Child(cell, "Label Money").AddComponent<UILabel>();
		handler.crystalIcon = Child(cell, "Crystal Icon").AddComponent<UISprite>();
		handler.crystalPrice = Child(cell, "Label Crystal").AddComponent<UILabel>();
		handler.submitButton = Scenes.MakeButton("BtnBuy", cell).GetComponent<UIButton>();
		cell.AddComponent<UIDragCamera>();
		return cell;
	}
}
