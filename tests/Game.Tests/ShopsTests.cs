using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Equipment and shops: the player's shop, buying and equipping, the warehouse, the crystal shop and store.</summary>
public class ShopsTests : GameTest
{
	/// <summary>A new run of the game: the profile shown starts as the player's own.</summary>
	public ShopsTests()
	{
		ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Self;
		ProfileViewControl.currentFriendID = string.Empty;
	}

	/// <summary>The button at the path, to read whether it can be touched.</summary>
	static UIButton Button(string path) { return GameObject.Find(path).GetComponent<UIButton>(); }

	[Fact]
	public void PlayerBuildsAShopOfTheElementAndTypePicked()
	{
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnUserShop", "sc_create_usershop");
		// a type is picked only after an element, and the shop is built only with both
		Assert.False(Button("Content/ShopTypes/BtnWeapon").isEnabled);
		Assert.False(Button("Content/BtnSubmit").isEnabled);
		Tap(GameObject.Find("Content/Elements/BtnEarth"));
		Tap(GameObject.Find("Content/ShopTypes/BtnArmor"));
		Tap(GameObject.Find("Content/ShopTypes/BtnWeapon"));
		Assert.Equal("btn_gray", GameObject.Find("Content/ShopTypes/BtnArmor/Background").GetComponent<UISprite>().spriteName);
		Tap(GameObject.Find("Content/BtnSubmit"));
		Assert.Equal("Earth Weapon Shop", Text("Content/ModalWindow/ConfirmWindow/Label ShopType"));

		Tap(GameObject.Find("Content/ModalWindow/ConfirmWindow/BtnOK"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the basement shows again");
		Host.Frames(2);
		Assert.Equal("shop_element_type=4&shop_type=1", string.Join("&", Server.Requests.Last(r => r.Path == "member/create_shop").Form.Select(f => f.Key + "=" + f.Value)));
		Assert.Equal("fort_btn_equipment-shop_ring", GameObject.Find("Content/BtnUserShop").GetComponent<UISprite>().spriteName);
		Assert.Equal("ico_element_4", GameObject.Find("Content/BtnUserShop/EquipType").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("Earth Weapon Shop", Text("Content/BtnUserShop/Label"));
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
	}

	/// <summary>The player's data with a water weapon shop and the crystals given.</summary>
	static void PlayerWithShop(int diamond, int maxWeapons = 50)
	{
		Server.Answer("user/my/profile/show", ServerData("user/my/profile/show").Replace("\"shop_element_type\":\"0\",\"shop_type\":\"0\"", "\"shop_element_type\":\"2\",\"shop_type\":\"1\""));
		Server.Answer("member/me", ServerData("member/me").Replace("\"diamond\":50", "\"diamond\":" + diamond).Replace("\"max_weapon_count\":50", "\"max_weapon_count\":" + maxWeapons));
	}

	static void Rebuild(string element, string type)
	{
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
		GoTo("Content/Navigation/BtnRebuildShop", "sc_recreate_usershop");
		Tap(GameObject.Find("Content/Elements/" + element));
		Tap(GameObject.Find("Content/ShopTypes/" + type));
		Tap(GameObject.Find("Content/BtnSubmit"));
		Tap(GameObject.Find("Content/ModalWindow/ConfirmWindow/BtnOK"));
	}

	[Fact]
	public void ShopIsRebuiltForCrystalsAndTooFewOfferTheStore()
	{
		PlayerWithShop(6);
		LandHome();
		Rebuild("BtnWind", "BtnArmor");
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the basement shows again");
		Host.Frames(2);
		Assert.Equal("shop_element_type=3&shop_type=2", string.Join("&", Server.Requests.Last(r => r.Path == "diamond_shop/recreate_shop").Form.Select(f => f.Key + "=" + f.Value)));
		Assert.Equal(1, CommData.MemberMe.item.diamond);
		Assert.Equal("fort_btn_equipment-shop_bracelet", GameObject.Find("Content/BtnUserShop").GetComponent<UISprite>().spriteName);
		Assert.Equal("Wind Armor Shop", Text("Content/BtnUserShop/Label"));

		// one crystal left: the rebuild is not sent, the store is offered
		Rebuild("BtnWater", "BtnWeapon");
		Host.Frames(30);
		Assert.Single(Server.Requests.Where(r => r.Path == "diamond_shop/recreate_shop"));
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Shown("Diamond Shop"), "the crystal store opens");
	}

	static EquipmentShopCellHandler[] ShopCells()
	{
		RunUntil(() => GameObject.Find("Content/List/Grid").transform.childCount > 0, "the shop lists its equipment");
		return GameObject.Find("Content/List/Grid").GetComponentsInChildren<EquipmentShopCellHandler>();
	}

	[Fact]
	public void ShopListsItsEquipmentAndBuyingTakesThePriceAndRefreshesTheEquipment()
	{
		PlayerWithShop(3);
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
		EquipmentShopCellHandler[] cells = ShopCells();
		// the water weapons up to the player's level 4, highest first
		Assert.Equal("Water Weapon Shop", Text("Content/Navigation/Label Title"));
		Assert.Equal(new[] { "Tide Spear", "Aqua Blade" }, cells.Select(c => c.nameLabel.text));
		Assert.Equal(new[] { "5", "300" }, new[] { cells[0].crystalPrice.text, cells[1].moneyPrice.text });
		Assert.False(cells[0].moneyPrice.gameObject.activeSelf);

		// three crystals do not pay five
		Tap(cells[0].submitButton.gameObject);
		Host.Frames(5);
		Assert.Equal("Not enough crystals.", Box().GetComponentInChildren<MessageBox.Normal>().contentLabel.text);
		RunUntil(() => Box() == null, "the notice leaves");

		int before = Server.Requests.Count(r => r.Path == "member/equipment/all");
		Tap(cells[1].submitButton.gameObject);
		Host.Frames(5);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Server.Requests.Count(r => r.Path == "member/equipment/all") > before, "the player's equipment is fetched again");
		Assert.Equal(new[] { "user/my/equipment/weapon/w_water_01/buy" }, Paths().Where(p => p.EndsWith("/buy")));
		Assert.Equal(29700, CommData.MemberMe.item.money);
		Assert.Equal(3, CommData.MemberMe.item.diamond);
	}

	/// <summary>With a full warehouse a purchase in the shop offers a larger warehouse or the warehouse; the player goes there.</summary>
	static void BuyWithAFullWarehouse()
	{
		PlayerWithShop(50, 2);
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
		Tap(ShopCells()[1].submitButton.gameObject);
		Host.Frames(5);
	}

	static MilitaryDivision.EquipListItem[] WarehouseItems()
	{
		Host.Frames(2);
		return GameObject.Find("Content/List/Grid").GetComponentsInChildren<MilitaryDivision.EquipListItem>();
	}

	[Fact]
	public void UnitIsEquippedFromTheListsAndItsValuesFollow()
	{
		BuyWithAFullWarehouse();
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_military_division", "the warehouse opens");
		Tap(WarehouseItems()[0].gameObject);
		Host.Frames(5);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_equipment", "the equipment page opens");
		Host.Frames(2);
		// the unit list names the unit touched
		MessageManager.Instance.SendToListeners(new ObjectMessage("UnitList.Clicked", CommData.UnitList.unitItems["501"]));
		RunUntil(() => Text("Content/UnitInfo/Values/Label ATK") != "", "the unit's values show");
		string atk = Text("Content/UnitInfo/Values/Label ATK");

		Tap(GameObject.Find("Content/UnitInfo/Weapon/BtnEquip"));
		RunUntil(() => GameObject.Find("Content/EqptList/Grid").transform.childCount == 2, "the weapons are listed");
		EqptController[] weapons = GameObject.Find("Content/EqptList/Grid").GetComponentsInChildren<EqptController>();
		Assert.Equal(new[] { "Flame Sword", "Aqua Blade" }, weapons.Select(w => w.GetComponentInChildren<UILabel>().text));
		// a water weapon does not suit a fire unit
		Tap(weapons[1].btnEquip);
		Host.Frames(5);
		Assert.Equal("This equipment does not match the unit's element.", Box().GetComponentInChildren<MessageBox.Normal>().contentLabel.text);
		Assert.DoesNotContain("member/unit/equip", Paths());
		Tap(Box().confirmButton.gameObject);

		Tap(weapons[0].btnEquip);
		RunUntil(() => Paths().Contains("member/unit/equip"), "the equipment is sent");
		Host.Frames(5);
		Assert.Equal("member_unit_id=501&member_armor_id=0&member_weapon_id=701&member_accessory_id=0", string.Join("&", Server.Requests.Last(r => r.Path == "member/unit/equip").Form.Select(f => f.Key + "=" + f.Value)));
		Assert.Equal("w_fire_01", CommData.UnitList.unitItems["501"].weapon_code);
		Assert.Equal("501", CommData.memberEqptAll.getEqpt("701").member_unit_id);
		Assert.Equal("[ffff00](+20)[-]", Text("Content/UnitInfo/Values/Label ATK Add"));
		Assert.Equal(int.Parse(atk) + 20, int.Parse(Text("Content/UnitInfo/Values/Label ATK")));
		Assert.Equal("Flame Sword", Text("Content/UnitInfo/Weapon/Attribute/Label Name"));

		// the player's equipment fetched again (as after a purchase) leaves the open list as it is
		int fetched = Paths().Count(p => p == "member/equipment/all");
		Velnelix.ServerAccess.MemberEquipmentAll.CreateRequest();
		RunUntil(() => Paths().Count(p => p == "member/equipment/all") > fetched, "the player's equipment is fetched again");
		Host.Frames(5);
		Assert.Equal(2, GameObject.Find("Content/EqptList/Grid").transform.childCount);
	}

	[Fact]
	public void WarehouseListsByTabAndSellingRaisesTheMoneyAndRemovesTheItem()
	{
		// the fire sword is worn by a unit
		Server.Answer("member/equipment/all", ServerData("member/equipment/all").Replace("\"701\",\"equipment_code\":\"w_fire_01\",\"member_unit_id\":\"0\"", "\"701\",\"equipment_code\":\"w_fire_01\",\"member_unit_id\":\"501\""));
		BuyWithAFullWarehouse();
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_military_division", "the warehouse opens");
		MilitaryDivision.EquipListItem[] weapons = WarehouseItems();
		Assert.Equal("2/2", Text("Content/Tip/Label Count"));
		Assert.Equal(new[] { "Flame Sword", "Aqua Blade" }, weapons.Select(w => w.nameLabel.text));
		// what a unit wears is not sold
		Assert.Equal(new[] { false, true }, weapons.Select(w => w.sellButton.gameObject.activeSelf));
		Assert.True(weapons[0].equippedMark.activeSelf);

		Tap(GameObject.Find("Content/Tabs/TabArmor"));
		MilitaryDivision.EquipListItem[] armors = WarehouseItems();
		Assert.Equal("1/50", Text("Content/Tip/Label Count"));
		Assert.Equal("Flame Mail", armors.Single().nameLabel.text);
		Tap(armors[0].sellButton.gameObject);
		Host.Frames(5);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => WarehouseItems().Length == 0, "the sold armor leaves the list");
		Assert.Equal("member_equipment_id=702", string.Join("&", Server.Requests.Last(r => r.Path == "member/equipment/sell").Form.Select(f => f.Key + "=" + f.Value)));
		Assert.Equal("0/50", Text("Content/Tip/Label Count"));
		Assert.Equal(30083, CommData.MemberMe.item.money);
		// the basement's profile hides the top UI (ProfileViewControl), so its money label is not read here
	}

	static Mall.MallListHandler MallItem(Mall.ShopType type)
	{
		return GameObject.Find("Content/Grid").GetComponentsInChildren<Mall.MallListHandler>().Single(h => h.shopItem.itemType == type);
	}

	static string BoxText() { return Box().GetComponentInChildren<MessageBox.MessageLayout>().GetComponentInChildren<UILabel>().text; }

	/// <summary>Touches the item and, when a box asks, confirms it; returns what the box said.</summary>
	static string BuyInMall(Mall.ShopType type)
	{
		Tap(MallItem(type).gameObject);
		Host.Frames(5);
		string said = BoxText();
		if (Box().confirmButton != null) Tap(Box().confirmButton.gameObject);
		Host.Frames(40);
		return said;
	}

	[Fact]
	public void CrystalShopRecoversAndExtendsForCrystalsAfterTheStoreAndSaysWhatIsFull()
	{
		// no crystals and a full warehouse: the shop offers the crystal store or the crystal shop
		string me = ServerData("member/me").Replace("\"stamina_at\":\"2014-01-01 00:00:00\"", "\"stamina_at\":\"" + DateTime.Now.AddMinutes(-25).ToString("yyyy-MM-dd HH:mm:ss") + "\"");
		Server.Answer("user/my/profile/show", ServerData("user/my/profile/show").Replace("\"shop_element_type\":\"0\",\"shop_type\":\"0\"", "\"shop_element_type\":\"2\",\"shop_type\":\"1\""));
		Server.Answer("member/me", me.Replace("\"diamond\":50", "\"diamond\":0").Replace("\"max_weapon_count\":50", "\"max_weapon_count\":2"));
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
		Tap(ShopCells()[1].submitButton.gameObject);
		Host.Frames(5);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() != null && Box().cancleButton != null && BoxText() == "You do not have enough crystals. Buy some in the crystal shop?", "too few crystals to extend");
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_crystal_shop", "the crystal shop opens");
		Host.Frames(5);
		Assert.Equal(7, GameObject.Find("Content/Grid").transform.childCount);
		Assert.Equal("0", Text("Content/Label Crystal"));

		// too few crystals: the store; crystals bought there come in when it closes
		Assert.Equal("You have no crystals.", BuyInMall(Mall.ShopType.StaminaRecovery));
		RunUntil(() => Shown("Diamond Shop"), "the crystal store opens");
		Server.Answer("member/me", me.Replace("\"diamond\":50", "\"diamond\":5"));
		Tap(GameObject.Find("Diamond Shop/BtnClose"));
		RunUntil(() => !Shown("Diamond Shop"), "the store closes");
		Assert.Equal("5", Text("Content/Label Crystal"));
		Assert.Equal(2, CommData.MemberMe.item.current_stamina);

		Assert.Equal("Recover your stamina?\nCrystals needed: 1\nStamina: 2/20", BuyInMall(Mall.ShopType.StaminaRecovery));
		RunUntil(() => Paths().Contains("diamond_shop/recover_stamina"), "the stamina recovery is sent");
		Host.Frames(10);
		Assert.Equal(20, CommData.MemberMe.item.current_stamina);
		Assert.Equal("4", Text("Content/Label Crystal"));
		// stamina full: said so, nothing sent
		RunUntil(() => Box() == null, "the notice leaves");
		Assert.Equal("Your stamina is already full.", BuyInMall(Mall.ShopType.StaminaRecovery));
		Assert.Single(Paths().Where(p => p == "diamond_shop/recover_stamina"));

		RunUntil(() => Box() == null, "the notice leaves");
		BuyInMall(Mall.ShopType.ExtendWeaponCapacity);
		RunUntil(() => Paths().Contains("diamond_shop/extend_item_limit/weapon"), "the extension is sent");
		Host.Frames(10);
		Assert.Equal(55, CommData.MemberMe.item.max_weapon_count);
	}

	[Fact]
	public void CrystalStoreFailsAnUnpaidPurchaseAndSendsAPaidOnesReceipt()
	{
		PlayerWithShop(0);
		LandHome();
		Rebuild("BtnFlame", "BtnArmor");
		Host.Frames(5);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Shown("Diamond Shop"), "the crystal store opens");
		Host.Frames(2);
		DiamondItemCellHandler[] cells = GameObject.Find("Diamond Shop/Grid").GetComponentsInChildren<DiamondItemCellHandler>();
		Assert.Equal(new[] { "6", "12", "30" }, cells.Select(c => c.CountLabel.text));
		Assert.Equal(new[] { "4.99", "8.99", "19.99" }, cells.Select(c => c.moneyLabel.text));

		UILabel failed = GameObject.Find("Diamond Shop/Label PurchaseFailed").GetComponent<UILabel>();
		Assert.Equal(0f, failed.alpha);
		Tap(cells[0].buyButton.gameObject);
		RunUntil(() => failed.alpha == 1f, "the failure shows");
		Assert.DoesNotContain("member/android_payment/purchase", Paths());

		Unibiller.MarkNextPurchasePaidForTest("velnelix.crystal.12", "receipt-12");
		Tap(cells[1].buyButton.gameObject);
		RunUntil(() => Paths().Contains("member/android_payment/purchase"), "the receipt is sent");
		Assert.Equal("receipt-12", Server.Requests.Last(r => r.Path == "member/android_payment/purchase").Form["receipt"]);
		// a second paid purchase sends its own receipt, the first one's only once
		Unibiller.MarkNextPurchasePaidForTest("velnelix.crystal.30", "receipt-30");
		Host.Frames(5);
		Tap(cells[2].buyButton.gameObject);
		RunUntil(() => Paths().Count(p => p == "member/android_payment/purchase") == 2, "the second receipt is sent");
		Host.Frames(5);
		Assert.Equal(new[] { "receipt-12", "receipt-30" }, Server.Requests.Where(r => r.Path == "member/android_payment/purchase").Select(r => r.Form["receipt"]));

		Assert.Equal(0, CommData.MemberMe.item.diamond);
		Server.Answer("member/me", ServerData("member/me").Replace("\"diamond\":50", "\"diamond\":12"));
		Host.Frames(5);
		Tap(GameObject.Find("Diamond Shop/BtnClose"));
		RunUntil(() => !Shown("Diamond Shop"), "the store closes");
		Assert.Equal(12, CommData.MemberMe.item.diamond);
	}

	[Fact]
	public void AFriendsShopChargesAFifthMoreAndTheBuyGoesToTheFriend()
	{
		PlayerWithShop(50);
		LandHome();
		DataEquipmentBase.EqptBase blade = CommData.eqptList.getWeaponByCode("w_water_01");
		DataEquipmentBase.EqptBase spear = CommData.eqptList.getWeaponByCode("w_water_02");
		EquipmentShop.EquipFromSelf self = new EquipmentShop.EquipFromSelf();
		EquipmentShop.EquipFromFriend friend = new EquipmentShop.EquipFromFriend();
		Assert.Equal(new[] { 300, 0, 0, 5 }, new[] { self.GetMoneyPrice(blade), self.GetDiamondPrice(blade), self.GetMoneyPrice(spear), self.GetDiamondPrice(spear) });
		Assert.Equal(new[] { 360, 0, 0, 6 }, new[] { friend.GetMoneyPrice(blade), friend.GetDiamondPrice(blade), friend.GetMoneyPrice(spear), friend.GetDiamondPrice(spear) });

		// the friend list, the first friend's profile, the shop it shows, a buy there
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnFriend", "sc_friend");
		RunUntil(() => GameObject.Find("Content/OwnFriendList/Table").transform.childCount == 3, "the friends are listed");
		Host.Frames(2);
		Tap(GameObject.Find("Content/OwnFriendList/Table").transform.GetChild(0).Find("BtnDetail").gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the friend's profile opens");
		Host.Frames(2);
		Assert.Equal(new[] { "5001", "fort_waterweapon", "Water Weapon Shop" }, new[] { Text("Content/Profile/Label ID"), GameObject.Find("Content/BtnUserShop/Icon").GetComponent<UISprite>().spriteName, Text("Content/BtnUserShop/Label Shop") });
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
		EquipmentShopCellHandler[] cells = ShopCells();
		// the water weapons up to the friend's level 12 (the player's 4 lists two)
		Assert.Equal(new[] { "Deep Trident", "Tide Spear", "Aqua Blade" }, cells.Select(c => c.nameLabel.text));
		Assert.Equal(new[] { "360", "6" }, new[] { cells[2].moneyPrice.text, cells[1].crystalPrice.text });
		Tap(cells[2].submitButton.gameObject);
		Host.Frames(5);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Paths().Any(p => p.EndsWith("/buy")), "the buy is sent");
		Host.Frames(5);
		Assert.Equal(new[] { "user/friend/5001/equipment/weapon/w_water_01/buy" }, Paths().Where(p => p.EndsWith("/buy")));
		Assert.Equal(29640, CommData.MemberMe.item.money);
	}

	[Fact]
	public void SellingReturnsAThirdOfEachPriceRoundedDown()
	{
		LandHome();
		EquipmentShop.EquipFromSelf self = new EquipmentShop.EquipFromSelf();
		self.OnSellEquipSuccess(CommData.eqptList.getWeaponByCode("w_water_02"));
		self.OnSellEquipSuccess(CommData.eqptList.getArmorByCode("a_water_01"));
		Assert.Equal(new long[] { 30083, 51 }, new long[] { CommData.MemberMe.item.money, CommData.MemberMe.item.diamond });
	}

	[Fact]
	public void AFullWarehouseIsExtendedForCrystalsThenTheBuyIsOffered()
	{
		BuyWithAFullWarehouse();
		Assert.Equal("Your equipment box is full. Expand it, or make room in the warehouse.", BoxText());
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() != null && BoxText() == "Expand your weapon box?\nCrystals needed: 1", "the extension is offered");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Paths().Contains("diamond_shop/extend_item_limit/weapon"), "the extension is sent");
		RunUntil(() => Box() != null && BoxText() == "Your weapon box has been expanded.", "the extension is done");
		Assert.Equal(55, CommData.MemberMe.item.max_weapon_count);
		RunUntil(() => Box() == null, "the notice leaves");
		Tap(ShopCells()[1].submitButton.gameObject);
		Host.Frames(5);
		Assert.Equal("Buy this equipment?", BoxText().Split('\n')[0]);
	}

	[Fact]
	public void CrystalShopRefusesWhatIsFullAndRecoversTickets()
	{
		// tickets come back one every half hour up to three; the unit capacity stops at its maximum
		Server.Answer("member/me", ServerData("member/me").Replace("\"max_unit_count\":100", "\"max_unit_count\":300"));
		LandHome();
		foreach (string[] refused in new[] { new[] { "PvpTicketRecovery", "Your PvP tickets are already full." }, new[] { "ExtendUnitCapacity", "Your unit box cannot be expanded any further." } })
		{
			ShoppingMall.Buy(refused[0]);
			Host.Frames(5);
			Assert.Equal(refused[1], BoxText());
			RunUntil(() => Box() == null, "the notice leaves");
		}
		CommData.MemberMe.item.pvp_at = DateTime.Now.AddMinutes(-70).ToString("yyyy-MM-dd HH:mm:ss");
		ShoppingMall.Buy(Mall.ShopType.PvpTicketRecovery);
		Host.Frames(5);
		Assert.Equal("Recover your PvP tickets?\nCrystals needed: 1", BoxText());
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => CommData.MemberMe.item.pvp_at == "2014-01-01 00:00:00", "the tickets are recovered");
		Assert.Equal(new[] { "diamond_shop/recover_pvp_tickets" }, Paths().Where(p => p.StartsWith("diamond_shop/")));
	}
}
