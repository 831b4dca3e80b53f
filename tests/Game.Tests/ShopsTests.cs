using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Equipment and shops: the player's shop, buying and equipping, the warehouse, the crystal shop and store.</summary>
public class ShopsTests : GameTest
{
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	/// <summary>The player as the download check leaves them: logged in, landing on the preloader, then the news.</summary>
	static void LandHome()
	{
		StoreLogin("token-1");
		Host.BuildScene = Scenes.Build;
		Application.LoadLevel("sc_asset_preloader");
		RunUntil(() => Shown("Content/BtnClose"), "the home screen shows the news");
		Host.Frames(2);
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
