using System.Collections.Generic;
using System.Linq;
using MessageBox;
using UnityEngine;
using Velnelix.ServerAccess;
using Xunit;

/// <summary>The message boxes (from the pool's prefabs), their queue, the message-driven windows and the requests' network error box.</summary>
public class MessageBoxTests : GameTest
{
	static string Title() { MessageBoxView box = Box(); return box == null ? null : box.labelTitle.text; }

	static string Label(UIButton button) { return button.GetComponentInChildren<UILabel>().text; }

	[Fact]
	public void ConfirmShowsItsTextsAndCallsBackOnItsButtonThenTheNextBoxOpensWhenItHasLeft()
	{
		Make("Test").AddComponent<Test_Confirm>().execute_TwoConfirm = true;
		Host.Frame();

		Assert.Equal("Confirm window title", Title());
		Assert.Equal("Confirm window", Box().GetComponentInChildren<Normal>().contentLabel.text);
		Assert.Equal(new[] { "ok", "cancel" }, new[] { Label(Box().confirmButton), Label(Box().cancleButton) });
		Tap(Box().confirmButton.gameObject);
		Assert.Contains("Log: on confirm button click ", Host.Logs);
		Assert.Equal("Confirm window title", Title());
		RunUntil(() => Title() == "message box test 2", "the second box opens");

		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Box() == null, "the second box leaves");
		Assert.Equal(new[] { "Log: on concel button clicked", "Log: on concel button clicked and on concealed" }, Host.Logs.Where(l => l.Contains("concel")));
	}

	[Fact]
	public void QueuedBoxesShowOneAfterAnotherANoticeLeavesWhenTouchedOrWhenItsTimeIsUp()
	{
		Make("Test").AddComponent<Test_Notice>().execute = true;
		Host.Frame();
		Assert.Equal("Notice Window Title", Title());
		Assert.Null(Box().confirmButton);

		Tap(Box().gameObject);
		RunUntil(() => Title() == "Notice Message Test 2", "the second notice follows the touched one");
		Host.Frames(30);
		Assert.Equal("Notice Message Test 2", Title());
		RunUntil(() => Title() == "OneClick title", "the one-button box follows when the notice's time is up", 120);

		Assert.Equal("ok", Label(Box().confirmButton));
		Assert.Null(Box().cancleButton);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() == null, "the box leaves");
		Assert.Contains("Log: on confirm button clicked and on concealed", Host.Logs);
	}

	[Fact]
	public void FairyNoticeStaysUntilTouchedThenCallsBackOrGivenATimeLeavesWhenItIsUp()
	{
		Make("Test").AddComponent<Test_FairyNoticeLayout>().execute = true;
		Host.Frame();

		Assert.IsType<FairyNoticeView>(Box());
		Assert.Equal("FairyNotice window title", Title());
		Assert.Equal("Content", Box().GetComponentInChildren<FairyNoticeLayout>().contentLabel.text);
		Host.Frames(150);
		Tap(Box().gameObject);
		Assert.Contains("Log: ###### onclicked.", Host.Logs);
		RunUntil(() => Box() == null, "the fairy leaves");

		FairyNotice.Show("FairyNotice window title", "Content", 1f, null);
		Host.Frame();
		Assert.IsType<FairyNoticeView>(Box());
		RunUntil(() => Box() == null, "the fairy given a time leaves by itself", 150);
	}

	[Fact]
	public void UnitConfirmPlacesAnIconPerUnitInItsGrid()
	{
		UnitConfirm confirm = new UnitConfirm { contentLabel = "Sell them?" };
		confirm.unitDataList = new List<DataUnitList.DataUnitItem> { new DataUnitList.DataUnitItem { unit_id = "u1" }, new DataUnitList.DataUnitItem { unit_id = "u2" } };
		confirm.Display();
		Host.Frame();

		UnitIconLayout layout = Box().GetComponentInChildren<UnitIconLayout>();
		Assert.Equal("Sell them?", layout.contentLabel.text);
		Assert.Equal(new[] { 0f, 120f }, layout.iconGrid.transform.Cast<Transform>().Select(t => t.localPosition.x));
	}

	[Fact]
	public void ConfirmWindowSetsItsTextsAndConfirmsOnce()
	{
		GameObject window = Make("Confirm Window");
		ConfirmWindowHandler handler = window.AddComponent<ConfirmWindowHandler>();
		handler.title = Make("Title", window).AddComponent<UILabel>();
		handler.content = Make("Content", window).AddComponent<UILabel>();
		handler.btnConfirmLabel = Make("Label", window).AddComponent<UILabel>();
		int confirmed = 0;
		ConfirmWindowObject data = new ConfirmWindowObject { title = "Buy", content = "Buy it?", buttonConfirmText = "Yes", clickedConfirm = () => confirmed++ };

		MessageManager.Send("MessageBox.InitConfirm", (object)data);
		Assert.Equal(new[] { "Buy", "Buy it?", "Yes" }, new[] { handler.title.text, handler.content.text, handler.btnConfirmLabel.text });
		MessageManager.Send("Window.Confirm");
		MessageManager.Send("Window.Confirm");
		Assert.Equal(1, confirmed);
	}

	[Fact]
	public void ARequestTheServerDoesNotAnswerShowsTheReconnectBoxWhoseRetrySendsItAgain()
	{
		StoreLogin("token-1");
		Velnelix.Settings.API.API_HOST = Server.Url + "down/";
		APILanguage request = Make("APILanguage").AddComponent<APILanguage>();
		try
		{
			request.CoroutineRequest("ja_JP");
			RunUntil(() => Box() != null, "the reconnect box");
		}
		finally
		{
			Velnelix.Settings.API.API_HOST = Server.Url;
		}

		Assert.Equal("Could not connect to the server.", Box().GetComponentInChildren<Normal>().contentLabel.text);
		Assert.Equal(new[] { "Retry", "Back to title" }, new[] { Label(Box().confirmButton), Label(Box().cancleButton) });
		Server.Answer("down/member/update_language", "{\"error\":0,\"data\":{}}");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => request.isDataDawnloaded, "the request is answered");
		Assert.Equal(new[] { "ja_JP", "ja_JP" }, Server.Requests.Select(r => r.Form["language"]));
	}
}
