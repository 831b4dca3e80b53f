using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The summon screen, from the home screen's summon button: types, lotteries, draws, line-up, detail.</summary>
public class SummonTests : GameTest
{
	const string View = "Content/View/";

	/// <summary>A returning player lands on the home screen and opens the summons.</summary>
	static void OpenSummons(bool visitedBefore = true)
	{
		if (visitedBefore) PlayerPrefs.SetString("First_To_Summon", "true");
		LandHome();
		Tap(GameObject.Find("Content/BtnClose"));
		RunUntil(() => Shown("Content/TopScroll/Grid/BtnSummon"), "the top page shows");
		GameObject summon = GameObject.Find("Content/TopScroll/Grid/BtnSummon");
		Swipe(summon, -600f);
		Tap(summon);
		RunUntil(() => Shown(View + "SelectType") || Shown("Content/BtnNext"), "the summons open");
		Host.Frames(2);
	}

	static string[] Boxes() { return GameObject.Find(View + "Lottery/List/Grid").transform.Cast<Transform>().Select(t => t.name).ToArray(); }

	[Fact]
	public void TheFirstVisitShowsTheTipThenThePlayerPicksBrandOrMix()
	{
		OpenSummons(false);
		Assert.Equal("sc_tipof_summon", Host.LevelsLoaded.Last());
		Tap(GameObject.Find("Content/BtnNext"));
		RunUntil(() => Shown(View + "SelectType") && !Shown(View + "Lottery"), "the summons show the type select");

		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Assert.Equal(new[] { "1", "2" }, Boxes());
		Tap(GameObject.Find(View + "Lottery/BtnBack"));
		Assert.True(Shown(View + "SelectType"));
		Tap(GameObject.Find(View + "SelectType/BtnBrand"));
		Assert.Equal(new[] { "201", "202" }, Boxes());
		Assert.Equal("Tap a summon to call new units.", Text(View + "Marquee/Label"));
	}

	static string Centered() { return GameObject.Find(View + "Lottery/List/Grid").GetComponent<VELNELIXCenterOnChild>().centeredObject.name; }

	static bool[] Arrows() { return new[] { Shown(View + "Lottery/BtnLeft"), Shown(View + "Lottery/BtnRight") }; }

	[Fact]
	public void BoxesShowTheirBannersTheArrowsMoveAndTheAdBannerTurnsAndOpensItsBox()
	{
		OpenSummons();
		UITexture ad = GameObject.Find(View + "ADBanner/View/Banner").GetComponent<UITexture>();
		RunUntil(() => ad.mainTexture != null, "the banners are loaded");
		Assert.Equal("ad_banner_201_en_US", ad.mainTexture.name);
		Tap(GameObject.Find(View + "SelectType/BtnBrand"));
		Host.Frames(2);
		Assert.Equal("summon_banner_202_en_US", GameObject.Find(View + "Lottery/List/Grid/202").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("201", Centered());
		Assert.Equal(new[] { false, true }, Arrows());

		Tap(GameObject.Find(View + "Lottery/BtnRight"));
		Host.Frames(30);
		Assert.Equal("202", Centered());
		Assert.Equal(new[] { true, false }, Arrows());
		Tap(GameObject.Find(View + "Lottery/BtnLeft"));
		Host.Frames(30);
		Assert.Equal("201", Centered());

		// a type opens on its first box, whichever box the other was left on
		Tap(GameObject.Find(View + "Lottery/BtnRight"));
		Host.Frames(30);
		Tap(GameObject.Find(View + "Lottery/BtnBack"));
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Host.Frames(2);
		Assert.Equal("1", Centered());
		Tap(GameObject.Find(View + "Lottery/BtnRight"));
		Host.Frames(30);
		Tap(GameObject.Find(View + "Lottery/BtnBack"));

		// the brand boxes with an ad banner take turns, eight seconds each; a tap opens the ad's box, and a draw goes to it
		RunUntil(() => ad.mainTexture != null && ad.mainTexture.name == "ad_banner_202_en_US", "the second ad shows", 600);
		RunUntil(() => ad.mainTexture.name == "ad_banner_201_en_US", "the first ad shows again", 600);
		Tap(ad.gameObject);
		Host.Frames(30);
		Assert.True(Shown(View + "Lottery"));
		Assert.Equal("201", Centered());
		Draw("BtnOne");
		RunUntil(() => Paths().Contains("member/unit_lottery/draw_box"), "the draw is sent");
		Assert.Equal("201", Server.Requests.Single(r => r.Path == "member/unit_lottery/draw_box").Form["unit_lottery_box_id"]);
	}

	static string Sprite(string button, string money) { return GameObject.Find(View + "Lottery/" + button + "/" + money).GetComponent<UISprite>().spriteName; }

	[Fact]
	public void PanelShowsTheBoxsCostsInItsMoneyAndTheBalanceAsItChanges()
	{
		OpenSummons();
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Host.Frames(2);
		Assert.Equal(new[] { "crystal_5_en_US", "crystal_50_en_US" }, new[] { Sprite("BtnOne", "Crystal"), Sprite("BtnTen", "Crystal") });
		Assert.Equal("Summon x11", Text(View + "Lottery/BtnTen/Label"));
		Assert.Equal("50", Text(View + "Lottery/Label Money"));
		Assert.True(Shown(View + "Lottery/MoneyDiamond") && Shown(View + "Lottery/BtnIncome"));

		Tap(GameObject.Find(View + "Lottery/BtnRight"));
		Host.Frames(30);
		Assert.Equal(new[] { "fp_200_en_US", "fp_2000_en_US" }, new[] { Sprite("BtnOne", "FriendPoint"), Sprite("BtnTen", "FriendPoint") });
		Assert.Equal(0f, GameObject.Find(View + "Lottery/BtnOne/Crystal").GetComponent<UISprite>().color.a);
		Assert.Equal("Summon x10", Text(View + "Lottery/BtnTen/Label"));
		Assert.Equal("1200", Text(View + "Lottery/Label Money"));
		Assert.False(Shown(View + "Lottery/MoneyDiamond") || Shown(View + "Lottery/BtnIncome"));
		CommCtrl.memberMe.coin -= 200;
		Assert.Equal("1000", Text(View + "Lottery/Label Money"));

		Tap(GameObject.Find(View + "Lottery/BtnLeft"));
		Host.Frames(30);
		CommCtrl.memberMe.diamond = 10;
		Assert.Equal("10", Text(View + "Lottery/Label Money"));
		// "+" asks for the crystal store
		Tap(GameObject.Find(View + "Lottery/BtnIncome"));
		Assert.True(Shown("Diamond Shop") || Host.Logs.Any(l => l.Contains("ViewDiamondItemList.ShowDiamondShow")));
	}

	/// <summary>Draws from the box the panel shows: the button, then the confirmation.</summary>
	static void Draw(string button)
	{
		Tap(GameObject.Find(View + "Lottery/" + button));
		RunUntil(() => Box() != null, "the draw asks to confirm", 60);
		Tap(Box().confirmButton.gameObject);
	}

	/// <summary>Opens the draw's effect, taps through the drawn units' details; the names shown, and the effect's name.</summary>
	static string[] WatchEffect(int units)
	{
		ButtonMessageHandler effect = null;
		RunUntil(() => Shown("GachaEffectPrefab(Clone)") && (effect = GameObject.Find("GachaEffectPrefab(Clone)").GetComponentInChildren<ButtonMessageHandler>()) != null, "the effect shows");
		string[] names = new string[units + 1];
		names[0] = effect.name;
		Tap(effect.gameObject);
		RunUntil(() => Shown("GachaEffectPrefab(Clone)/UnitDetail/TapArea"), "the first unit shows");
		for (int i = 1; i <= units; i++)
		{
			names[i] = Text("GachaEffectPrefab(Clone)/UnitDetail/Label Name");
			Tap(GameObject.Find("GachaEffectPrefab(Clone)/UnitDetail/TapArea"));
		}
		RunUntil(() => Shown(View + "Lottery") && !Shown("GachaEffectPrefab(Clone)"), "the panel comes back");
		return names;
	}

	static System.Collections.Generic.List<string> UnitsAdded()
	{
		System.Collections.Generic.List<string> added = new System.Collections.Generic.List<string>();
		MessageManager.Register("UnitList.AddUnit", Make("UnitListListener"), m => added.Add(((DataUnitList.DataUnitItem)((ObjectMessage)m).obj).member_unit_id));
		return added;
	}

	[Fact]
	public void TenUnitsAreDrawnForFiftyCrystalsThenTooFewCrystalsOfferTheShop()
	{
		OpenSummons();
		System.Collections.Generic.List<string> added = UnitsAdded();
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Host.Frames(2);

		UILabel money = GameObject.Find(View + "Lottery/Label Money").GetComponent<UILabel>();
		Draw("BtnTen");
		RunUntil(() => money.text == "0", "the crystals are spent");
		Assert.Equal("1", Server.Requests.Single(r => r.Path == "member/unit_lottery/draw_box_pack").Form["unit_lottery_box_id"]);
		// the balance goes down once the drawn units' data have come back
		Assert.Equal(new[] { "member/unit/list" }, Paths().SkipWhile(p => p != "member/unit_lottery/draw_box_pack").Skip(1).Where(p => !p.StartsWith("bundles")));
		Assert.Equal(string.Join(",", Enumerable.Range(602, 10)), Server.Requests.Last(r => r.Path == "member/unit/list").Form["member_unit_id"]);
		Assert.Equal(Enumerable.Range(602, 10).Select(i => i.ToString()), added);
		Assert.True(Shown("GachaEffectPrefab(Clone)"));
		Assert.False(Shown(View + "Lottery"));

		WatchEffect(10);
		Tap(GameObject.Find(View + "Lottery/BtnOne"));
		RunUntil(() => Box() != null, "a box shows", 60);
		Assert.Equal("Not enough crystals", Box().labelTitle.text);
		Tap(Box().confirmButton.gameObject);
		Assert.True(Shown("Diamond Shop") || Host.Logs.Any(l => l.Contains("ViewDiamondItemList.ShowDiamondShow")));
		Assert.Single(Paths(), p => p.StartsWith("member/unit_lottery/draw"));
	}

	[Fact]
	public void TheEffectFitsTheDrawAndEachTapShowsTheNextDrawnUnit()
	{
		OpenSummons();
		System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
		MessageManager.Register("UnitList.Summon", Make("DetailListener"), m => shown.Add(((DataUnitList.DataUnitItem)((ObjectMessage)m).obj).member_unit_id));
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Host.Frames(2);
		Tap(GameObject.Find(View + "Lottery/BtnRight"));
		Host.Frames(30);

		Draw("BtnOne");
		Assert.Equal(new[] { "GachaEffect_money(Clone)", "Selene" }, WatchEffect(1));
		Assert.Equal(new[] { "601" }, shown);

		Tap(GameObject.Find(View + "Lottery/BtnLeft"));
		Host.Frames(30);
		Draw("BtnTen");
		Assert.Equal(new[] { "GachaEffectTenTime(Clone)", "Selene", "Rook", "Ivy", "Selene" }, WatchEffect(10).Take(5));
		Assert.Equal(Enumerable.Range(602, 10).Select(i => i.ToString()), shown.Skip(1));
	}

	static string[] LineUpPictures()
	{
		return GameObject.Find(View + "LineUp/List/Grid").GetComponentsInChildren<UITexture>().Select(t => t.mainTexture == null ? null : t.mainTexture.name).ToArray();
	}

	[Fact]
	public void ABrandBoxsLineUpShowsItsUnitsByRarity()
	{
		OpenSummons();
		Tap(GameObject.Find(View + "SelectType/BtnBrand"));
		Host.Frames(2);
		Tap(GameObject.Find(View + "Lottery/List/Grid/201/BtnLineUp"));
		RunUntil(() => Shown(View + "LineUp/List/Grid/0") && !Shown(View + "LineUp/Loading"), "the line-up shows");
		Host.Frames(30);
		Assert.False(Shown(View + "Lottery") || Shown(View + "ADBanner/View"));
		Assert.Equal("unit_lottery/201/lineup", Paths().Single(p => p.EndsWith("/lineup")));
		Assert.Equal(new[] { "21_middle" }, LineUpPictures());
		Assert.Equal("Selene", Text(View + "UnitDetail/Label Name"));
		Assert.Equal(5, Enumerable.Range(1, 5).Count(i => Shown(View + "LineUp/Star" + i)));

		Tap(GameObject.Find(View + "LineUp/4"));
		RunUntil(() => Shown(View + "LineUp/List/Grid/1") && !Shown(View + "LineUp/Loading"), "the rarity four units show");
		Assert.Equal(new[] { "22_middle", "23_middle" }, LineUpPictures());
		Assert.Equal(4, Enumerable.Range(1, 5).Count(i => Shown(View + "LineUp/Star" + i)));
		Assert.False(GameObject.Find(View + "LineUp/4").GetComponent<UIButton>().isEnabled);
		Assert.Single(Paths(), p => p.EndsWith("/lineup"));

		Tap(GameObject.Find(View + "LineUp/BtnBack"));
		Assert.True(Shown(View + "Lottery"));
	}

	[Fact]
	public void TheBoxsDetailPageOpensInTheWebViewAndClosesBackToThePanel()
	{
		OpenSummons();
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Host.Frames(2);
		Assert.False(Shown(View + "Lottery/BtnDetail"));
		Tap(GameObject.Find(View + "Lottery/BtnBack"));
		Tap(GameObject.Find(View + "SelectType/BtnBrand"));
		Host.Frames(2);

		Tap(GameObject.Find(View + "Lottery/BtnDetail"));
		UniWebView webView = GameObject.Find(View + "Detail/WebView").GetComponent<UniWebView>();
		Assert.True(webView.isShown);
		Assert.False(Shown(View + "Lottery") || Shown(View + "ADBanner/View"));
		// the page's address is the box's article in the player's language
		RunUntil(() => Host.Logs.Any(l => l.Contains("http://game-portal.example/webview/en_US/article/brand/1/")), "the page is asked for");

		Tap(GameObject.Find(View + "Detail/BtnBack"));
		Assert.False(webView.isShown);
		Assert.True(Shown(View + "Lottery") && Shown(View + "ADBanner/View"));
		Assert.False(Shown(View + "Detail"));
	}

	/// <summary>One draw from the brand box, then its step sheet.</summary>
	static void OpenStepSheet()
	{
		OpenSummons();
		Tap(GameObject.Find(View + "SelectType/BtnBrand"));
		Host.Frames(2);
		Draw("BtnOne");
		WatchEffect(1);
		Tap(GameObject.Find(View + "Lottery/BtnStepSheet"));
		RunUntil(() => Shown("Content/StepSheet/Pieces"), "the step sheet shows");
		Host.Frames(2);
	}

	[Fact]
	public void TheStepSheetShowsTheStepsDrawnSoFarAndTheNextRewards()
	{
		OpenStepSheet();

		Transform[] pieces = GameObject.Find("Content/StepSheet/Pieces").transform.Cast<Transform>().ToArray();
		Assert.Equal(16, pieces.Length);
		// the draw opened the third step; the fourth's reward is four stars, the last row's five
		Assert.Equal(new[] { 0f, 0f, 0f, 1f, 1f }, pieces.Take(5).Select(p => p.localScale.x));
		Assert.Equal(new[] { "summon_puzzle_four_star", "summon_puzzle_five_star" }, new[] { 3, 15 }.Select(i => pieces[i].GetComponent<UISprite>().spriteName));
		Assert.Equal(new[] { false, false, true, false }, pieces.Take(4).Select(p => p.GetComponent<Animation>().IsPlaying("puzzle_disappear")));
		Assert.Equal(new Vector3(127f, -94f, 0f), pieces[5].localPosition);
	}

	[Fact]
	public void TheStepSheetOfABoxNoLongerListedStillShowsItsPieces()
	{
		Server.Answer("member/unit_lottery/list", ServerData("member/unit_lottery/list").Replace("\"event_stepsheet_id\":1", "\"event_stepsheet_id\":2"));
		OpenStepSheet();
		Assert.Equal(16, GameObject.Find("Content/StepSheet/Pieces").transform.childCount);
	}

	static string BoxText() { return Box().GetComponentInChildren<MessageBox.MessageLayout>().GetComponentInChildren<UILabel>().text; }

	[Fact]
	public void ADrawNeedsTheMoneyForItsCountAndRoomInTheUnitBox()
	{
		Server.Answer("member/me", "{\"error\":0,\"data\":{\"item\":{\"member_id\":1001,\"diamond\":50,\"coin\":1200,\"money\":30000,\"party_slot\":\"1\",\"max_stamina\":20,\"stamina_at\":\"2014-01-01 00:00:00\",\"member_exp\":150,\"max_unit_count\":1,\"pvp_at\":\"2014-01-01 00:00:00\"}}}");
		OpenSummons();
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Host.Frames(2);
		Tap(GameObject.Find(View + "Lottery/BtnRight"));
		Host.Frames(30);

		// ten draws cost ten times the box's count: 2000 friend points, more than the player's 1200
		Tap(GameObject.Find(View + "Lottery/BtnTen"));
		RunUntil(() => Box() != null, "a notice shows", 60);
		Assert.Equal("Not enough friend points.", BoxText());
		Tap(Box().gameObject);
		RunUntil(() => Box() == null, "the notice leaves");

		// one draw's 200 are there, but the unit box is full: extend it, or go to the deck
		Tap(GameObject.Find(View + "Lottery/BtnOne"));
		RunUntil(() => Box() != null, "the full box shows", 60);
		Assert.Equal("Unit box full", Box().labelTitle.text);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() == null || Box().labelTitle.text != "Unit box full", "the box leaves");
		Assert.NotNull(GameObject.Find("ShoppingMall").GetComponent<Mall.ExtendUnitCapacity>());
		RunUntil(() => Box() != null && Box().cancleButton != null, "the extension's price shows");
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Box() == null, "the price leaves");

		Tap(GameObject.Find(View + "Lottery/BtnOne"));
		RunUntil(() => Box() != null, "the full box shows again", 60);
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.Last() == "sc_deck", "the deck opens");
		Assert.DoesNotContain(Paths(), p => p.StartsWith("member/unit_lottery/draw"));
	}

	[Fact]
	public void TheEffectFollowsTheNumberOfUnitsAndTheMoney()
	{
		DataUnitList.DataUnitItem unit = new DataUnitList.DataUnitItem { unit_id = "21" };
		foreach (var draw in new[] { (1, 1, "GachaEffect"), (1, 3, "GachaEffect_money"), (10, 1, "GachaEffectTenTime"), (10, 3, "GachaEffectTenTime_money"), (11, 1, "GachaEffectElevenTime"), (11, 3, "GachaEffectElevenTime_money") })
		{
			GachaEffectControl.CreateGachaEffectControl(Enumerable.Repeat(unit, draw.Item1).ToArray(), new DataLotteryList.DataLottery { exchange_item_type = draw.Item2 });
			Host.Frame();
			GameObject control = GameObject.Find("GachaEffectPrefab(Clone)");
			Assert.Equal(draw.Item3 + "(Clone)", control.GetComponentInChildren<ButtonMessageHandler>().name);
			Object.DestroyImmediate(control);
		}
	}

	[Fact]
	public void BoxesUnder100AreMixAndHaveNoLineUp()
	{
		Server.Answer("member/unit_lottery/list", "{\"error\":0,\"data\":{\"items\":[{\"unit_lottery_box_id\":99,\"exchange_item_type\":1,\"exchange_item_count\":5,\"event_stepsheet\":{}},{\"unit_lottery_box_id\":100,\"exchange_item_type\":1,\"exchange_item_count\":5,\"event_stepsheet\":{}}]}}");
		OpenSummons();
		Tap(GameObject.Find(View + "SelectType/BtnMix"));
		Assert.Equal(new[] { "99" }, Boxes());
		Assert.False(Shown(View + "Lottery/List/Grid/99/BtnLineUp"));
		Tap(GameObject.Find(View + "Lottery/BtnBack"));
		Tap(GameObject.Find(View + "SelectType/BtnBrand"));
		Assert.Equal(new[] { "100" }, Boxes());
		Assert.True(Shown(View + "Lottery/List/Grid/100/BtnLineUp"));
	}
}
