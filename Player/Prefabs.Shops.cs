using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>The shops' prefabs: the crystal store (opened from the quest, summon, PvP, battle and the shops), and the cells of
/// the equipment shop, the equipment list, the warehouse and the crystal shop.</summary>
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
		view.closeButton = Scenes.BackSound(Scenes.MakeButton("BtnClose", store));
		// the billing service's failure, faded in over the list
		GameObject failed = Child(store, "Label PurchaseFailed");
		UILabel failedLabel = failed.AddComponent<UILabel>();
		failedLabel.text = "Purchase failed.";
		failedLabel.alpha = 0f;
		TweenAlpha fadeIn = failed.AddComponent<TweenAlpha>();
		fadeIn.enabled = false;
		fadeIn.from = 0f;
		fadeIn.to = 1f;
		fadeIn.duration = 0.3f;
		TweenMessageHandler showFailed = failed.AddComponent<TweenMessageHandler>();
		showFailed.messageName = "DiamondShop.PurchaseFailed";
		showFailed.tweener = fadeIn;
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

	/// <summary>A piece of the player's equipment in the equipment list: its name, the equip button, or the icon of the unit wearing it.</summary>
	public static GameObject EqptCell()
	{
		GameObject cell = Host.CreatePrefab("EqptCell");
		EqptController eqpt = cell.AddComponent<EqptController>();
		eqpt.btnEquip = Scenes.MakeButton("BtnEquip", cell);
		eqpt.btnEquip.AddComponent<ButtonMessageHandler>();
		eqpt.unitIconHandler = UnitIcon(Child(cell, "Unit Icon"));
		eqpt.btnEquipUnit = Scenes.MakeButton("BtnEquipUnit", eqpt.unitIconHandler.gameObject);
		eqpt.btnEquipUnit.AddComponent<ButtonMessageHandler>();
		GameObject name = Child(cell, "Label Name");
		name.AddComponent<UILabel>();
		EqptObjListenerLabel label = name.AddComponent<EqptObjListenerLabel>();
		label.messageName = "EquipmentList.UpdateData";
		label.usingFieldName = "name";
		eqpt.listMsgs.Add(new EqptController.UnityMsgListeners { listeners = new[] { name } });
		return cell;
	}

	/// <summary>A piece of equipment in the warehouse: touched, it offers the equipment page; its sell button, or the mark that a unit wears it.</summary>
	public static GameObject EquipListItem()
	{
		GameObject cell = Host.CreatePrefab("EquipListItem");
		cell.AddComponent<BoxCollider>();
		MilitaryDivision.EquipListItem item = cell.AddComponent<MilitaryDivision.EquipListItem>();
		item.nameLabel = Child(cell, "Label Name").AddComponent<UILabel>();
		item.levelLabel = Child(cell, "Label Level").AddComponent<UILabel>();
		item.effectLabel = Child(cell, "Label Effect").AddComponent<UILabel>();
		item.descriptionLabel = Child(cell, "Label Description").AddComponent<UILabel>();
		item.iconHandler = Child(cell, "Icon").AddComponent<EqptImageHandler>();
		item.equippedMark = Child(cell, "Equipped");
		item.sellButton = Scenes.MakeButton("BtnSell", cell).GetComponent<UIButton>();
		cell.AddComponent<UIDragCamera>();
		return cell;
	}

	/// <summary>An item of the crystal shop: its icon, name, introduction and price; touched, it is bought.</summary>
	public static GameObject MallListCommodity()
	{
		GameObject cell = Host.CreatePrefab("Mall List Commodity");
		cell.AddComponent<BoxCollider>();
		Mall.MallListHandler handler = cell.AddComponent<Mall.MallListHandler>();
		handler.icon = Child(cell, "Icon").AddComponent<UISprite>();
		handler.itemName = Child(cell, "Label Name").AddComponent<UILabel>();
		handler.itemIntroduce = Child(cell, "Label Introduce").AddComponent<UILabel>();
		handler.diamondCost = Child(cell, "Label Cost").AddComponent<UILabel>();
		return cell;
	}
}
