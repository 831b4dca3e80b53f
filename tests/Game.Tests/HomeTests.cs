using System;
using System.Linq;
using UnityEngine;
using Velnelix.ServerResponse;
using Xunit;

/// <summary>The home screen: the player's info, the navigation, the notices, the help, the maintenance page.</summary>
public class HomeTests : GameTest
{
	const string Me = "{\"error\":0,\"data\":{\"item\":{\"member_id\":1001,\"diamond\":60,\"coin\":1500,\"money\":30000,\"party_slot\":\"1\",\"max_stamina\":20,\"stamina_at\":\"{0}\",\"member_exp\":{1},\"pvp_at\":\"2014-01-01 00:00:00\"}}}";

	/// <summary>The player as the download check leaves them: logged in, landing on the preloader, then the news.</summary>
	static void RefreshMe(string staminaAt, int exp)
	{
		Server.Answer("member/me", Me.Replace("{0}", staminaAt).Replace("{1}", exp.ToString()));
		Task task = Task.RefreshMemberMe.GetComponent<Task>();
		task.StartCoroutine(task.execute());
		RunUntil(() => task.isComplete, "the player's data is fetched again");
		Host.Frame();
	}

	[Fact]
	public void PreloaderFetchesThePlayerAndTheHomeShowsTheirInfo()
	{
		LandHome();

		Assert.Subset(Paths().ToHashSet(), new[] { "member/me", "member/party/list", "member/unit/list", "user/my/profile/show" }.ToHashSet());
		Assert.Equal(new[] { "sc_opening_screen", "sc_check_download", "sc_download", "sc_asset_preloader", "sc_common", "sc_news" }, Host.LevelsLoaded);
		Assert.Equal("Aria", Text("CommonUI/TopUI/Label Name"));
		Assert.Equal("4", Text("CommonUI/TopUI/Label Level"));
		Assert.Equal("25/91", Text("CommonUI/TopUI/Label Exp"));
		Assert.Equal("20/20", Text("CommonUI/TopUI/Label Stamina"));
		Assert.Equal("1200", Text("CommonUI/TopUI/Label Coin"));
		Assert.Equal("50", Text("CommonUI/TopUI/Label Crystal"));
	}

	[Fact]
	public void InfoFollowsTheServersNewDataStaminaRecoveryAndSpending()
	{
		LandHome();

		// stamina comes back one point every ten minutes since stamina_at; the level follows the experience
		RefreshMe(DateTime.Now.AddMinutes(-25).ToString("yyyy-MM-dd HH:mm:ss"), 216);
		Assert.Equal("2/20", Text("CommonUI/TopUI/Label Stamina"));
		Assert.Equal("5", Text("CommonUI/TopUI/Label Level"));
		Assert.Equal("0/127", Text("CommonUI/TopUI/Label Exp"));
		Assert.Equal("1500", Text("CommonUI/TopUI/Label Coin"));
		Assert.Equal("60", Text("CommonUI/TopUI/Label Crystal"));

		CommCtrl.memberMe.coin -= 300;
		CommCtrl.memberMe.diamond = 10;
		Assert.Equal("1200", Text("CommonUI/TopUI/Label Coin"));
		Assert.Equal("10", Text("CommonUI/TopUI/Label Crystal"));
		Assert.Equal(1200, CommData.MemberMe.item.coin);
	}

	[Fact]
	public void ButtonsTakeThePlayerToTheContentsTheyName()
	{
		LandHome();
		GoTo("Content/BtnClose", "sc_top");
		Assert.False(Shown("Content/BtnClose"));

		Tap(GameObject.Find("Content/PartyIcons/BtnPartySelect"));
		RunUntil(() => Host.LevelsLoaded.Contains("sc_party_select"), "the party select is added");
		Assert.True(Shown("Content/TopScroll"));

		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnBack", "sc_top");
		GoTo("CommonUI/BottomUI/BtnDeck", "sc_deck");
		Assert.False(Shown("CommonUI/TopUI"));
		Assert.True(Shown("CommonUI/BottomUI"));

		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnUserShop", "sc_create_usershop");
	}

	[Fact]
	public void UserShopButtonShowsTheBuiltShopAndOpensIt()
	{
		Server.Answer("user/my/profile/show", "{\"error\":0,\"data\":{\"item\":{\"member\":{\"member_name\":\"Aria\",\"honor_level\":\"1\",\"shop_element_type\":\"2\",\"shop_type\":\"1\"},\"guild\":{}}}}");
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");

		Assert.Equal("fort_btn_equipment-shop_ring", GameObject.Find("Content/BtnUserShop").GetComponent<UISprite>().spriteName);
		Assert.Equal("ico_element_2", GameObject.Find("Content/BtnUserShop/EquipType").GetComponent<UITexture>().mainTexture.name);
		GoTo("Content/BtnUserShop", "sc_user_eqpt_store");
	}

	[Fact]
	public void TopScrollOpensOnlyTheCenteredButtonAndADragCentersAnother()
	{
		LandHome();
		GoTo("Content/BtnClose", "sc_top");
		GameObject summon = GameObject.Find("Content/TopScroll/Grid/BtnSummon");

		Tap(summon);
		Host.Frames(3);
		Assert.Equal("sc_top", Host.LevelsLoaded.Last());

		Swipe(summon, -600f);
		GoTo("Content/TopScroll/Grid/BtnSummon", "sc_summon_list");
	}

	[Fact]
	public void TopPageShowsThePartyAndOpensTheBattleTowerAtTheSettingsLevel()
	{
		LandHome();
		ObjectMessage clicked = null;
		MessageManager.Register("UnitList.Clicked", Make("Listener"), m => clicked = (ObjectMessage)m);
		GoTo("Content/BtnClose", "sc_top");

		GameObject[] icons = Enumerable.Range(1, 5).Select(i => GameObject.Find("Content/PartyIcons/Unit" + i)).ToArray();
		Assert.Equal(new[] { true, false, false, false, false }, icons.Select(i => i.GetComponent<Collider>().enabled));
		Tap(icons[0]);
		Assert.Equal("10", ((DataUnitBase)clicked.obj).unit_id);

		// Setting.txt requires level 5 for the battle tower; the player is at 4 until the new data comes
		RunUntil(() => Shown("Content/TopScroll/Grid/BtnBattleTower/Lock"), "the lock shows", 60);
		GameObject tower = GameObject.Find("Content/TopScroll/Grid/BtnBattleTower");
		Swipe(tower, -300f);
		Tap(tower);
		RunUntil(() => UnityEngine.Object.FindObjectOfType<MessageBox.FairyNoticeView>() != null, "the level notice shows", 10);
		RefreshMe("2014-01-01 00:00:00", 216);
		Assert.False(Shown("Content/TopScroll/Grid/BtnBattleTower/Lock"));
		GoTo("Content/TopScroll/Grid/BtnBattleTower", "sc_battle_pvp_entrance");
	}

	[Fact]
	public void NoticeBadgesShowTheServersCountsCappedAndHiddenAtZero()
	{
		LandHome();
		GoTo("Content/BtnClose", "sc_top");
		RunUntil(() => Shown("Content/BadgeFriend/Label Count"), "the notices arrive");
		Assert.Equal("7", Text("Content/BadgePresent/Label Count"));
		Assert.Equal("3", Text("Content/BadgeFriend/Label Count"));

		Server.Answer("member/notice_info", "{\"error\":0,\"data\":{\"item\":{\"present_count\":\"150\",\"shop_sales_count\":\"0\",\"waiting_person_count\":\"0\",\"friend_gift_count\":\"0\"}}}");
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("CommonUI/BottomUI/BtnHome", "sc_top");
		RunUntil(() => Shown("Content/BadgePresent/Label Count"), "the present badge shows");
		Assert.Equal("99+", Text("Content/BadgePresent/Label Count"));
		Assert.False(Shown("Content/BadgeFriend/Label Count"));
	}

	[Fact]
	public void NoticeNumberShowsUpTo99ForItsOwnNameAndHidesAtZero()
	{
		GameObject badge = Make("Mail");
		badge.SetActive(false);
		NoticeNumController num = badge.AddComponent<NoticeNumController>();
		num.labelNum = badge.GetComponent<UILabel>();
		num.gameObjContent = Make("Content", badge);
		badge.SetActive(true);
		MessageManager.Send("NoticeNum.SetNum", new NoticeNumController.DataSetNum { gameObjName = "mail", newNum = 150 });
		Assert.Equal("99", num.labelNum.text);
		MessageManager.Send("NoticeNum.SetNum", new NoticeNumController.DataSetNum { gameObjName = "Other", newNum = 0 });
		Assert.True(num.gameObjContent.activeSelf);
		MessageManager.Send("NoticeNum.SetNum", new NoticeNumController.DataSetNum { gameObjName = "Mail", newNum = 0 });
		Assert.False(num.gameObjContent.activeSelf);
		MessageManager.Send("NoticeNum.Display", new NoticeNumController.DataDisplay { gameObjName = "Mail", display = true });
		Assert.True(num.gameObjContent.activeSelf);
	}

	[Fact]
	public void HelpOpensInTheWebViewAndClosesBackToTheBasement()
	{
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnHelp", "sc_help");

		UniWebView webView = GameObject.Find("Content/WebView").GetComponent<UniWebView>();
		Assert.Equal("http://help.example/webview/en_US/help/", webView.loadedUrl);
		Assert.False(Shown("CommonUI/TopUI"));
		Assert.False(Shown("CommonUI/BottomUI"));

		webView.ReceiveMessageFromPage("uniwebview://close");
		RunUntil(() => Host.LevelsLoaded.Last() == "sc_basement" && Shown("Content/BtnHelp"), "the basement is back");
		Host.Frame();
		Assert.True(Shown("CommonUI/BottomUI"));
	}

	[Fact]
	public void HelpListShowsOneEntryPerHelpAndAnEntrySendsItsId()
	{
		HelpListController controller = Scenes.Help().GetComponentInChildren<HelpListController>();
		string opened = null;
		MessageManager.Register("Help.Open", controller.gameObject, m => opened = m.MessageValue);

		HelpDataList help = new HelpDataList();
		foreach (int id in new[] { 3, 5, 8 }) help.Add(new HelpData { id = id, desc = "Help " + id });
		MessageManager.Send("HelpList.Init", help);
		Host.Frames(2);

		Transform[] entries = controller.listRoot.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "Help 3", "Help 5", "Help 8" }, entries.Select(e => e.GetComponent<OneHelpController>().labelDesc.text));
		Assert.Equal(-80f, entries[1].localPosition.y);
		Tap(entries[1].gameObject);
		Assert.Equal("5", opened);
		Assert.Same(help.Get(8), help.Get(5).next);
		Assert.Same(help.Get(3), help.Get(5).prev);
	}

	[Fact]
	public void MaintenanceAnswerOpensTheMaintenancePageAndItsCloseGoesToTheTitle()
	{
		LandHome();
		Server.Answer("member/notice_info", "{\"error\":3,\"url\":\"" + Server.Url + "maintenance/page\"}");
		Server.Answer("maintenance/page", "<p>Back at 15:00</p>");
		Tap(GameObject.Find("Content/BtnClose"));
		RunUntil(() => Host.LevelsLoaded.Contains("sc_maintain") && GameObject.Find("Maintain/WebView") != null, "the maintenance page opens");

		UniWebView webView = GameObject.Find("Maintain/WebView").GetComponent<UniWebView>();
		RunUntil(() => webView.loadedHtml != null, "the page loads");
		Assert.Equal("<p>Back at 15:00</p>", webView.loadedHtml);
		Assert.Equal("en_US", Server.Requests.Last().Headers["X-Lang"]);
		Assert.False(Shown("CommonUI"));

		webView.ReceiveMessageFromPage("uniwebview://close");
		Assert.Equal("sc_opening_screen", Host.LevelsLoaded.Last());
	}

	[Fact]
	public void MaintenancePageThatCannotBeReachedGoesBackToTheTitle()
	{
		// the title's touch asks the server first; it answers with a maintenance page that is not there
		Server.Answer("check_member_name", "{\"error\":3,\"url\":\"" + Server.Url + "maintenance/missing\"}");
		TouchTitle();
		RunUntil(() => Shown("Maintain/WebView"), "the maintenance level loads");
		UniWebView webView = GameObject.Find("Maintain/WebView").GetComponent<UniWebView>();
		RunUntil(() => Host.LevelsLoaded.Last() == "sc_opening_screen", "the title loads again");
		Assert.Null(webView.loadedHtml);
	}

	[Fact]
	public void PageNavigatorScrollsOnePageAtATimeWithinItsPages()
	{
		GameObject root = Make("Pages");
		root.SetActive(false);
		UIPanel panel = Make("Panel", root).AddComponent<UIPanel>();
		for (int i = 0; i < 3; i++) Make("Page" + i, panel.gameObject);
		UIGrid grid = panel.gameObject.AddComponent<UIGrid>();
		grid.cellWidth = 100f;
		PageNavigator navigator = root.AddComponent<PageNavigator>();
		navigator.pagePanel = panel;
		navigator.pageUIGrid = grid;
		UILabelHandler info = root.AddComponent<UILabelHandler>();
		info.messageName = "PageNavigator.UpdatePageInfo";
		root.SetActive(true);

		foreach (string move in new[] { "Next", "Next", "Next", "Previous" })
		{
			MessageManager.Send("PageNavigator." + move);
			Host.Frames(35);
		}
		Assert.Equal(-100f, panel.transform.localPosition.x);
		Assert.Equal(100f, panel.clipRange.x);
		Assert.Equal("2/3", root.GetComponent<UILabel>().text);
		Assert.False(navigator.isLastPage());

		MessageManager.Send("PageNavigator.LastPage");
		Host.Frames(35);
		Assert.Equal(-200f, panel.transform.localPosition.x);
		Assert.True(navigator.isLastPage());
	}
}
