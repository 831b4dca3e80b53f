using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Equipment and shops: the player's shop, buying and equipping, the warehouse, the crystal shop and store.</summary>
public class ShopsTests : GameTest
{
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	static string Text(string path, System.Func<GameObject, string> read) { return read(GameObject.Find(path)); }

	/// <summary>The player as the download check leaves them: logged in, landing on the preloader, then the news.</summary>
	static void LandHome()
	{
		StoreLogin("token-1");
		Host.BuildScene = Scenes.Build;
		Application.LoadLevel("sc_asset_preloader");
		RunUntil(() => Shown("Content/BtnClose"), "the home screen shows the news");
		Host.Frames(2);
	}

	static void GoTo(string button, string level)
	{
		Tap(GameObject.Find(button));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == level, level + " loads");
		Host.Frames(2);
	}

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
		Tap(GameObject.Find("Content/Elements/BtnWater"));
		Tap(GameObject.Find("Content/ShopTypes/BtnArmor"));
		Tap(GameObject.Find("Content/ShopTypes/BtnWeapon"));
		Assert.Equal("btn_gray", Text("Content/ShopTypes/BtnArmor/Background", s => s.GetComponent<UISprite>().spriteName));
		Tap(GameObject.Find("Content/BtnSubmit"));
		Assert.Equal("sc_basement_water_weapon", Text("Content/ModalWindow/ConfirmWindow/Label ShopType"));

		Tap(GameObject.Find("Content/ModalWindow/ConfirmWindow/BtnOK"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the basement shows again\n" + string.Join("\n", Host.Logs.Skip(Host.Logs.Count - 30)));
		Host.Frames(2);
		Assert.Equal("shop_element_type=2&shop_type=1", string.Join("&", Server.Requests.Last(r => r.Path == "member/create_shop").Form.Select(f => f.Key + "=" + f.Value)));
		Assert.Equal("fort_btn_equipment-shop_ring", GameObject.Find("Content/BtnUserShop").GetComponent<UISprite>().spriteName);
		Assert.Equal("ico_element_2", GameObject.Find("Content/BtnUserShop/EquipType").GetComponent<UITexture>().mainTexture.name);
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
	}

	/// <summary>The player's data with a water weapon shop and the crystals given.</summary>
	static void PlayerWithShop(int diamond)
	{
		Server.Answer("user/my/profile/show", System.IO.File.ReadAllText(DataFile("user/my/profile/show")).Replace("\"shop_element_type\":\"0\",\"shop_type\":\"0\"", "\"shop_element_type\":\"2\",\"shop_type\":\"1\""));
		Server.Answer("member/me", System.IO.File.ReadAllText(DataFile("member/me")).Replace("\"diamond\":50", "\"diamond\":" + diamond));
	}

	static string DataFile(string path) { return System.IO.Path.Combine(AppContext.BaseDirectory, "GameServerData", path + ".json"); }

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
		Rebuild("BtnFlame", "BtnArmor");
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the basement shows again");
		Host.Frames(2);
		Assert.Equal("shop_element_type=1&shop_type=2", string.Join("&", Server.Requests.Last(r => r.Path == "diamond_shop/recreate_shop").Form.Select(f => f.Key + "=" + f.Value)));
		Assert.Equal(1, CommData.MemberMe.item.diamond);
		Assert.Equal("fort_btn_equipment-shop_bracelet", GameObject.Find("Content/BtnUserShop").GetComponent<UISprite>().spriteName);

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
		Assert.Equal("sc_basement_water_weapon", Text("Content/Navigation/Label Title"));
		Assert.Equal(new[] { "Tide Spear", "Aqua Blade" }, cells.Select(c => c.nameLabel.text));
		Assert.Equal(new[] { "5", "300" }, new[] { cells[0].crystalPrice.text, cells[1].moneyPrice.text });
		Assert.False(cells[0].moneyPrice.gameObject.activeSelf);

		// three crystals do not pay five
		Tap(cells[0].submitButton.gameObject);
		Host.Frames(5);
		Assert.Equal("not_enough_diamond", Box().GetComponentInChildren<MessageBox.Normal>().contentLabel.text);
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

	[Fact]
	public void CrystalStoreFailsAnUnpaidPurchaseAndSendsAPaidOnesReceipt()
	{
		PlayerPrefs.SetString("Language", "English");
		LandHome();
		ViewDiamondItemList.ShowDiamondShow(false);
		Host.Frames(2);
		DiamondItemCellHandler[] cells = GameObject.Find("Diamond Shop/Grid").GetComponentsInChildren<DiamondItemCellHandler>();
		Assert.Equal(new[] { "6", "12", "30" }, cells.Select(c => c.CountLabel.text));
		Assert.Equal(new[] { "4.99", "8.99", "19.99" }, cells.Select(c => c.moneyLabel.text));

		Tap(cells[0].buyButton.gameObject);
		Host.Frames(5);
		Assert.True(Shown("Diamond Shop/Label PurchaseFailed"));
		Assert.DoesNotContain("member/android_payment/purchase", Paths());

		Unibiller.MarkNextPurchasePaidForTest("velnelix.crystal.12", "receipt-12");
		Tap(cells[1].buyButton.gameObject);
		RunUntil(() => Paths().Contains("member/android_payment/purchase"), "the receipt is sent");
		Assert.Equal("receipt-12", Server.Requests.Last(r => r.Path == "member/android_payment/purchase").Form["receipt"]);

		Server.Answer("member/me", "{\"error\":0,\"data\":{\"item\":{\"member_id\":1001,\"diamond\":62,\"coin\":1200,\"max_stamina\":20,\"stamina_at\":\"2014-01-01 00:00:00\",\"pvp_at\":\"2014-01-01 00:00:00\"}}}");
		Host.Frames(5);
		Tap(GameObject.Find("Diamond Shop/BtnClose"));
		RunUntil(() => !Shown("Diamond Shop"), "the store closes");
		Assert.Equal("62", Text("CommonUI/TopUI/Label Crystal"));
	}
}
