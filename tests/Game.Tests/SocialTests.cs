using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The social part: friends, requests, profiles, patrol, invitation, presents, collection, guild.</summary>
public class SocialTests : GameTest
{
	/// <summary>A new run of the game: the profile shown and the friend page's mode start as the game starts them.</summary>
	public SocialTests()
	{
		ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Self;
		ProfileViewControl.currentFriendID = string.Empty;
		FriendController.ifGoingFriend = FriendController.FriendControlType.GotoFriend;
	}

	/// <summary>Whether the child of the object at the path is shown (GameObject.Find sees only shown objects).</summary>
	static bool Shown(string parent, string child) { return Find(parent).transform.Find(child).gameObject.activeSelf; }

	/// <summary>The text of the message box on the screen (its plain layout), or null.</summary>
	static string BoxText()
	{
		MessageBox.Normal layout = Box() == null ? null : Box().GetComponentInChildren<MessageBox.Normal>();
		return layout == null ? null : layout.contentLabel.text;
	}

	static void Confirm()
	{
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() == null, "the box closes");
	}

	static string[] Rows(string table)
	{
		return Find(table).transform.Cast<Transform>().Select(t => t.GetComponent<OneFriend>().memberName.text).ToArray();
	}

	static void OpenFriends()
	{
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnFriend", "sc_friend");
		RunUntil(() => Find("Content/OwnFriendList/Table").transform.childCount == 3, "the friends are listed");
		Host.Frames(5);
	}

	/// <summary>Taps the button of the list's row of the player, confirms, and waits for the row to leave.</summary>
	static void Answer(string table, string name, string button)
	{
		Host.Frames(2);
		Transform row = Find(table).transform.Cast<Transform>().Single(t => t.GetComponent<OneFriend>().memberName.text == name);
		Tap(row.Find(button).gameObject);
		RunUntil(() => Box() != null, "the confirmation shows");
		Confirm();
		RunUntil(() => row == null || !row.gameObject.activeInHierarchy, name + "'s row leaves");
	}

	/// <summary>From the friend list, opens the first friend's profile in the basement.</summary>
	static void OpenFirstFriend()
	{
		RunUntil(() => Find("Content/OwnFriendList/Table").transform.childCount == 3, "the friends are listed");
		Host.Frames(2);
		Tap(Find("Content/OwnFriendList/Table").transform.GetChild(0).Find("BtnDetail").gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the friend's profile opens");
		Host.Frames(2);
	}

	[Fact]
	public void FriendListShowsTheFriendsTheirCountAndThePatrol()
	{
		// the friends' leaders are other units of the server's data, each with its icon
		Server.Answer("user/my/friend/list", ServerData("user/my/friend/list").Replace("\"unit_id\":\"10\",\"unit_level\":\"8\"", "\"unit_id\":\"11\",\"unit_level\":\"8\"").Replace("\"unit_id\":\"10\",\"unit_level\":\"3\"", "\"unit_id\":\"12\",\"unit_level\":\"3\""));
		OpenFriends();
		RunUntil(() => Find("Content/OwnFriendList/Table").transform.Cast<Transform>().All(r => r.GetComponent<OneFriend>().unitIcon.sprite != null), "the leaders' icons show");
		Assert.Equal(new[] { "11_icon", "12_icon", "10_icon" }, Find("Content/OwnFriendList/Table").transform.Cast<Transform>().Select(r => r.GetComponent<OneFriend>().unitIcon.sprite.texture.name));
		Assert.Equal(new[] { "11_icon", "12_icon", "10_icon" }, new[] { 1, 2, 3 }.Select(i => Find("Content/OwnFriends/PatrolIcon" + i + "/Icon").GetComponent<UITexture>().mainTexture.name));

		Assert.Contains("user/my/friend/list", Paths());
		Assert.Equal(new[] { "Bran", "Cora", "Dirk" }, Rows("Content/OwnFriendList/Table"));
		Assert.Equal("3/30", Text("Content/OwnFriends/Label Amount"));
		Assert.True(Shown("Content/OwnFriends", "PatrolIcon3"));
		Assert.False(Shown("Content/OwnFriends", "PatrolIcon4"));
		Assert.True(Shown("Content/OwnFriends", "BtnPatrol"));
		Assert.False(Shown("Content/OwnFriends", "Label PatrolOver"));
	}

	static void Ask(string errorCode)
	{
		Server.Answer("member/friend_relation/ask_friendship", "{\"error\":1,\"error_code\":\"" + errorCode + "\"}");
		int asked = Paths().Count(p => p.EndsWith("ask_friendship"));
		FriendAsk.CreateRequest("6001");
		RunUntil(() => Paths().Count(p => p.EndsWith("ask_friendship")) > asked, "the ask is sent");
		Host.Frames(10);
	}

	[Fact]
	public void FindAPlayerByIdShowsThemAndAskingSendsTheRequest()
	{
		OpenFriends();
		GameObject find = Find("Content/OwnFriends/BtnFind");
		Tap(find);
		RunUntil(() => BoxText() == "Please enter a friend ID.", "an empty ID is refused");
		RunUntil(() => Box() == null, "the notice leaves");

		Find("Content/OwnFriends/InputID/Label").GetComponent<UILabel>().text = "6001";
		Tap(find);
		RunUntil(() => Box() != null, "the player found is shown");
		Assert.Equal("Hana", Box().GetComponentInChildren<MessageBox.FriendInviteLayout>().label_memberName.text);
		Server.Answer("member/friend_relation/requesting_persons", "{\"error\":0,\"data\":{\"items\":[{\"member_id\":\"6001\",\"member_name\":\"Hana\",\"member_level\":\"15\",\"unit_id\":\"10\",\"unit_level\":\"9\"}]}}");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => BoxText() == "Your friend request has been sent.", "the request is sent");
		RunUntil(() => Paths().Contains("member/friend_relation/requesting_persons"), "the sent requests are fetched again");
		Assert.Equal("6001", Server.Requests.Single(r => r.Path == "member/friend_relation/ask_friendship").Form["friend_id"]);
		RunUntil(() => Box() == null, "the notice leaves");

		Tap(Find("Content/BtnRequests"));
		Tap(Find("Content/Requests/BtnSent"));
		RunUntil(() => Find("Content/RequestList/Table").transform.childCount == 1, "the sent requests show");
		Assert.Equal(new[] { "Hana" }, Rows("Content/RequestList/Table"));
		// asked again, the sent requests come again in place of the shown ones
		int fetched = Paths().Count(p => p == "member/friend_relation/requesting_persons");
		FriendAsk.CreateRequest("6001");
		RunUntil(() => Paths().Count(p => p == "member/friend_relation/requesting_persons") > fetched, "the sent requests are fetched again");
		Host.Frames(5);
		Assert.Equal(new[] { "Hana" }, Rows("Content/RequestList/Table"));
		RunUntil(() => Box() == null, "the notice leaves");

		// an answer the code takes as done raises no error; any other shows the server's error
		Ask("already_asking");
		Assert.Null(Box());
		Ask("friend_count_over");
		RunUntil(() => BoxText() == "msg_friend_count_over", "the server's error shows");
	}

	[Fact]
	public void ReceivedAndSentRequestsAreAcceptedRefusedOrWithdrawn()
	{
		OpenFriends();
		Tap(Find("Content/BtnRequests"));
		RunUntil(() => Find("Content/RequestList/Table").transform.childCount == 2, "the received requests show");
		Assert.Equal(new[] { "Elna", "Finn" }, Rows("Content/RequestList/Table"));
		Assert.Equal(2, CommData.FriendWaitingList.items.Count);

		// with a full friend list the server refuses, the game shows why and the request stays
		Server.Answer("member/friend_relation/accept_friendship", "{\"error\":1,\"error_code\":\"friend_count_over\"}");
		Host.Frames(2);
		Tap(Find("Content/RequestList/Table").transform.GetChild(0).Find("BtnAgree").gameObject);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => BoxText() == "msg_friend_count_over", "the refusal shows");
		Confirm();
		Assert.Equal(2, Find("Content/RequestList/Table").transform.childCount);

		Server.Answer("member/friend_relation/accept_friendship", "{\"error\":0,\"data\":{}}");
		Answer("Content/RequestList/Table", "Elna", "BtnAgree");
		Assert.Equal("5101", Server.Requests.Last(r => r.Path.EndsWith("accept_friendship")).Form["friend_id"]);
		RunUntil(() => Paths().Count(p => p == "user/my/friend/list") == 2, "the friend list is fetched again");
		Answer("Content/RequestList/Table", "Finn", "BtnRefuse");
		Assert.Equal("5102", Server.Requests.Single(r => r.Path.EndsWith("refuse_friendship")).Form["friend_id"]);
		Assert.Empty(CommData.FriendWaitingList.items);

		Tap(Find("Content/Requests/BtnSent"));
		RunUntil(() => Rows("Content/RequestList/Table").SequenceEqual(new[] { "Gale" }), "the sent requests show");
		Answer("Content/RequestList/Table", "Gale", "BtnCancel");
		Assert.Equal("5201", Server.Requests.Single(r => r.Path.EndsWith("stop_asking_friendship")).Form["friend_id"]);
		Assert.Equal(0, Find("Content/RequestList/Table").transform.childCount);

		// the received requests fetched again are the ones the game then reads
		Tap(Find("Content/Requests/BtnReceived"));
		RunUntil(() => Find("Content/RequestList/Table").transform.childCount == 2, "the received requests show again");
		Assert.Equal(new[] { "5101", "5102" }, CommData.FriendWaitingList.items.Select(p => p.member_id));
	}

	[Fact]
	public void ProfilesShowThePlayerAFriendAndTheDescriptionIsChanged()
	{
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		Assert.Equal(new[] { "Aria", "4", "Novice", "1001", "AB12CD34" }, new[] { "Label Name", "Label Level", "Label Title", "Label ID", "MemberCode/Code" }.Select(l => Text("Content/Profile/" + l)));
		Assert.True(Shown("Content/Profile", "BtnCloseProfile"));
		Assert.False(Shown("Content/Profile", "BtnBreak"));

		// a word the game bans is refused and the description stays; another is sent
		GameObject edit = Find("Content/Profile/Description/BtnEdit");
		UILabel description = Find("Content/Profile/Description/Label").GetComponent<UILabel>();
		foreach (string text in new[] { "I am admin", "Hi all" })
		{
			Tap(edit);
			description.text = text;
			Tap(edit);
			if (text == "I am admin")
			{
				Assert.Equal("That name cannot be used.", BoxText());
				Assert.Equal(string.Empty, description.text);
				Confirm();
			}
		}
		RunUntil(() => Paths().Contains("member/update_member_description"), "the description is sent");
		Assert.Equal("Hi all", Server.Requests.Single(r => r.Path == "member/update_member_description").Form["member_description"]);
		Assert.Equal("Hi all", CommData.myProfileShow.item.member.member_description);
		RunUntil(() => BoxText() == "Your message has been updated.", "the change is confirmed");

		GoTo("Content/BtnFriend", "sc_friend");
		OpenFirstFriend();
		Assert.Contains("user/friend/5001/profile/show", Paths());
		Assert.Equal(new[] { "Bran", "12", "Fighter", "5001", "Hello", "4", "Lv8" }, new[] { "Label Name", "Label Level", "Label Title", "Label ID", "Description/Label", "Label PvpWon", "Label UnitLevel" }.Select(l => Text("Content/Profile/" + l)));
		Assert.NotEqual(string.Empty, Text("Content/Profile/Label LastLogin"));
		Assert.True(Shown("Content/Profile", "BtnBreak"));
		Assert.False(Shown("Content/Profile", "BtnAsk"));
		Assert.False(Shown("Content/Profile", "BtnCloseProfile"));
	}

	[Fact]
	public void BreakingAFriendshipIsConfirmedSentAndTheListLosesTheFriend()
	{
		OpenFriends();
		OpenFirstFriend();
		Tap(Find("Content/Profile/BtnBreak"));
		Assert.Equal("Remove this friend?", BoxText());
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Box() == null, "the box closes");
		Assert.DoesNotContain("member/friend_relation/break_friendship", Paths());

		// the server no longer counts Bran among the friends
		Server.Answer("user/my/friend/list", "{\"error\":0,\"data\":{\"items\":[{\"member_id\":\"5002\",\"member_name\":\"Cora\",\"member_level\":\"7\",\"unit_id\":\"10\",\"unit_level\":\"3\",\"last_active_at\":\"2014-01-01 00:00:00\"}]}}");
		Tap(Find("Content/Profile/BtnBreak"));
		Confirm();
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_friend", "the friend list comes back");
		Assert.Equal("5001", Server.Requests.Single(r => r.Path == "member/friend_relation/break_friendship").Form["friend_id"]);
		Assert.DoesNotContain(CommData.FriendList.items, f => f.member_id == "5001");
		RunUntil(() => Find("Content/OwnFriendList/Table").transform.childCount == 1, "the list shows the friends left");
		Assert.Equal(new[] { "Cora" }, Rows("Content/OwnFriendList/Table"));
		Assert.Equal("1/30", Text("Content/OwnFriends/Label Amount"));
	}

	[Fact]
	public void AFriendsFriendsAreListedAndOneOpensTheirProfileToBeAsked()
	{
		OpenFriends();
		OpenFirstFriend();
		GoTo("Content/Profile/BtnFriendFriends", "sc_friend_friend");
		RunUntil(() => Find("Content/FriendList/Table").transform.childCount == 2, "the friend's friends show");
		Assert.Contains("user/friend/5001/friend/list", Paths());
		Assert.Equal("Bran's friends", Text("Content/Label Title"));
		Assert.Equal(new[] { "Aria", "Hana" }, Rows("Content/FriendList/Table"));
		Host.Frames(2);

		Tap(Find("Content/FriendList/Table").transform.GetChild(1).Find("BtnGoto").gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_basement", "the player's profile opens");
		Host.Frames(2);
		Assert.Equal(new[] { "Hana", "15", "Knight", "6001", "Looking for friends", "7" }, new[] { "Label Name", "Label Level", "Label Title", "Label ID", "Description/Label", "Label PvpWon" }.Select(l => Text("Content/Profile/" + l)));
		Assert.False(Shown("Content/Profile", "BtnBreak"));
		Tap(Find("Content/Profile/BtnAsk"));
		RunUntil(() => Paths().Contains("member/friend_relation/ask_friendship"), "the player is asked");
		Assert.Equal("6001", Server.Requests.Single(r => r.Path.EndsWith("ask_friendship")).Form["friend_id"]);
	}

	[Fact]
	public void ThePatrolVisitsEachFriendThenWaitsADay()
	{
		OpenFriends();
		Tap(Find("Content/OwnFriends/BtnPatrol"));
		var shown = new System.Collections.Generic.List<string>();
		RunUntil(() =>
		{
			GameObject name = Find("Content/Profile/Label Name");
			if (name != null && Host.LevelsLoaded.LastOrDefault() == "sc_basement" && shown.LastOrDefault() != name.GetComponent<UILabel>().text) shown.Add(name.GetComponent<UILabel>().text);
			return Host.LevelsLoaded.Count(l => l == "sc_friend") == 2 && Find("Content/OwnFriends") != null;
		}, "the patrol visits the friends and comes back");
		Assert.Contains("member/friend_relation/patrol", Paths());
		Assert.Equal(new[] { "Bran", "Cora", "Dirk" }, shown.Where(n => n != "Aria" && n != string.Empty));
		RunUntil(() => Find("Content/OwnFriendList/Table").transform.childCount == 3, "the friends are listed");
		Host.Frames(2);
		Assert.False(Shown("Content/OwnFriends", "BtnPatrol"));
		Assert.True(Shown("Content/OwnFriends", "Label PatrolOver"));
	}

	[Fact]
	public void ThePatrolIsOfferedOnceADayAndOnlyWithFriends()
	{
		OpenFriends();
		foreach (int hours in new[] { 25, 23 })
		{
			PlayerPrefs.SetString(FriendController.GET_LASTTIME_KEY, System.DateTime.Now.AddHours(-hours).ToString());
			MessageManager.Instance.SendToListeners(new Message("Friend.RefreshPatrolList", string.Empty));
			Assert.Equal(hours >= 24, Shown("Content/OwnFriends", "BtnPatrol"));
			Assert.Equal(hours < 24, Shown("Content/OwnFriends", "Label PatrolOver"));
		}

		Server.Answer("user/my/friend/list", "{\"error\":0,\"data\":{\"items\":[]}}");
		Velnelix.ServerAccess.FriendList.CreateRequest();
		RunUntil(() => Find("Content/OwnFriends/Label Amount").GetComponent<UILabel>().text == "0/30", "the empty list shows");
		Assert.False(Shown("Content/OwnFriends", "BtnPatrol"));
		Assert.False(Shown("Content/OwnFriends", "Label PatrolOver"));
		Assert.False(Shown("Content/OwnFriends", "PatrolIcon1"));
	}

	[Fact]
	public void AnInvitationCodeIsAcceptedWithItsNoticesAndErrors()
	{
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GameObject send = Find("Content/Profile/SubData/MemberInvitation/BtnSend");
		UILabel code = Find("Content/Profile/SubData/MemberInvitation/InputCode/Label").GetComponent<UILabel>();
		Tap(send);
		Assert.Equal("Please enter an invitation code.", BoxText());
		RunUntil(() => Box() == null, "the notice leaves");
		code.text = "AB12CD34";
		Tap(send);
		Assert.Equal("That is your own invitation code.", BoxText());
		Confirm();

		code.text = "ZZ99";
		Server.Answer("member/invitation/accept_invitation", "{\"error\":1,\"error_code\":\"mutual_invitation\"}");
		Tap(send);
		Assert.Equal("Send this invitation code?", BoxText());
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => BoxText() == "You cannot invite each other.", "the error shows");
		Assert.Equal("ZZ99", Server.Requests.Last().Form["member_code"]);

		Server.Reset();
		RunUntil(() => Box() == null, "the notice leaves");
		Tap(send);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => BoxText() == "The invitation code was accepted.", "the code is accepted");
		Assert.True(PlayerPrefs.HasKey(typeof(Velnelix.ServerAccess.MemberInvitation).ToString()));
		GoTo("Content/BtnFriend", "sc_friend");
		GoTo("Content/BtnBack", "sc_basement");
		Assert.False(Shown("Content/Profile/SubData", "MemberInvitation"));
	}

	static string[] Cells()
	{
		return Find("Content/List/Table").transform.Cast<Transform>().Select(t => t.GetComponent<Present.PresentListContent>().labelName.text).ToArray();
	}

	[Fact]
	public void PresentBoxListsItsTabsAndReceivingAddsWhatWasGiven()
	{
		LandHome();
		GoTo("Content/BtnClose", "sc_top");
		GoTo("Content/BtnPresent", "sc_present");
		RunUntil(() => Find("Content/List/Table").transform.childCount == 2, "the presents show");
		Assert.Equal(new[] { "500 friend points", "crystals x 5" }, Cells());
		Assert.Equal(new[] { "2", "2" }, new[] { "Tab0", "Tab1" }.Select(t => Text("Content/Tabs/" + t + "/Count/Label")));
		Assert.Equal("1", Text("Content/Tabs/Tab2/Count/Label"));
		Host.Frames(2);

		Tap(Find("Content/List/Table").transform.GetChild(0).Find("BtnReceive").gameObject);
		RunUntil(() => BoxText() == "You received 500 friend points.", "the coins are received");
		Assert.Equal("1", Server.Requests.Single(r => r.Path == "member/present_box/withdraw_present").Form["member_present_box_id"]);
		Assert.Equal(1700, CommCtrl.memberMe.coin);
		RunUntil(() => Find("PresentReceive") == null, "the receiving ends");
		RunUntil(() => Find("Content/List/Table").transform.childCount == 1, "the cell leaves");
		Assert.Equal("1", Text("Content/Tabs/Tab0/Count/Label"));

		Tap(Find("Content/Tabs/Tab1"));
		RunUntil(() => Find("Content/List/Table").transform.childCount == 2, "the friend gifts show");
		Assert.Equal(new[] { "Get:10 friend points", "Get:20 friend points" }, Cells());

		Tap(Find("Content/Tabs/Tab2"));
		RunUntil(() => Find("Content/List/Table").transform.childCount == 1, "the shop sales show");
		Assert.Contains("Aqua Blade", Find("Content/List/Table").transform.GetChild(0).GetComponent<Present.PresentListContent>().labelDesc.text);
		Host.Frames(2);
		Tap(Find("Content/List/Table").transform.GetChild(0).Find("BtnReceive").gameObject);
		RunUntil(() => Find("Content/List/Table").transform.childCount == 0, "the sale received leaves");
		Assert.Equal("71", Server.Requests.Single(r => r.Path == "member/shop_sales/receive").Form["member_shop_sales_id"]);
		Assert.Equal(31000, CommCtrl.memberMe.money);
	}

	static void Receive(int cell, string answer)
	{
		Server.Answer("member/present_box/withdraw_present", answer);
		Host.Frames(2);
		Tap(Find("Content/List/Table").transform.GetChild(cell).Find("BtnReceive").gameObject);
		RunUntil(() => Box() != null, "the present box answers");
	}

	[Fact]
	public void EachPresentAddsItsKindAndAFullBoxOffersTheExtensionOrTheUnits()
	{
		LandHome();
		GoTo("Content/BtnClose", "sc_top");
		GoTo("Content/BtnPresent", "sc_present");
		RunUntil(() => Find("Content/List/Table").transform.childCount == 2, "the presents show");

		Receive(1, "{\"error\":0,\"data\":{\"item\":{\"present_value_type\":\"1\",\"coin\":\"1200\",\"diamond\":\"55\",\"money\":\"30000\"}}}");
		Assert.Equal(55, CommCtrl.memberMe.diamond);
		Assert.Equal(1200, CommCtrl.memberMe.coin);
		RunUntil(() => Find("Content/List/Table").transform.childCount == 1 && Box() == null, "the cell leaves");

		Receive(0, "{\"error\":1,\"error_code\":\"coin_is_full\"}");
		Assert.Equal("You cannot hold any more friend points.", BoxText());
		RunUntil(() => Box() == null, "the notice leaves");
		Assert.Equal(1200, CommCtrl.memberMe.coin);

		Receive(0, "{\"error\":1,\"error_code\":\"max_unit\"}");
		RunUntil(() => Box().confirmButton.GetComponentInChildren<UILabel>().text == "Expand unit box", "the extension is offered");
		Assert.Equal("To units", Box().cancleButton.GetComponentInChildren<UILabel>().text);
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_deck", "the units page opens");

		// weapon presents show their icon, the rows after them too; one is received, a weapon box past its limit tells by how much and offers its extension or the warehouse
		Server.Answer("member/present_box/list", "{\"error\":0,\"data\":{\"items\":[{\"member_present_box_id\":\"3\",\"present_value_type\":\"5\",\"present_value\":\"w_water_01\",\"present_type\":\"0\",\"expire_at\":\"2030-01-01 00:00:00\"},{\"member_present_box_id\":\"4\",\"present_value_type\":\"5\",\"present_value\":\"w_water_02\",\"present_type\":\"0\",\"expire_at\":\"2030-01-01 00:00:00\"},{\"member_present_box_id\":\"1\",\"present_value_type\":\"3\",\"present_value\":\"500\",\"present_type\":\"0\",\"expire_at\":\"2030-01-01 00:00:00\"}]}}");
		GoTo("CommonUI/BottomUI/BtnHome", "sc_top");
		GoTo("Content/BtnPresent", "sc_present");
		RunUntil(() => Find("Content/List/Table").transform.childCount == 3, "the presents show");
		Assert.Equal(new[] { "Aqua Blade", "Tide Spear", "500 friend points" }, Cells());
		Assert.NotNull(Find("Content/List/Table").transform.GetChild(0).GetComponentInChildren<EqptImageHandler>());
		Receive(0, "{\"error\":0,\"data\":{\"item\":{\"present_value_type\":\"5\",\"equipment\":{\"member_equipment_id\":\"705\",\"equipment_code\":\"w_water_01\",\"equipment_type\":1}}}}");
		Assert.Equal("3", Server.Requests.Last(r => r.Path == "member/present_box/withdraw_present").Form["member_present_box_id"]);
		Assert.Contains(CommData.memberEqptAll.item.weapon, w => w.member_equipment_id == "705");
		RunUntil(() => Find("Content/List/Table").transform.childCount == 2 && Box() == null, "the weapon's cell leaves");
		CommData.MemberMe.item.max_weapon_count = CommData.memberEqptAll.getEqptCount(CommTypes.EnumEqptType.Weapon) - 1;
		Receive(0, "{\"error\":1,\"error_code\":\"max_weapon\"}");
		RunUntil(() => Box().confirmButton.GetComponentInChildren<UILabel>().text == "Expand weapon box", "the extension is offered");
		Assert.Equal("Your weapon box is 1 over its limit. Expand it, or make room, to receive this present.", Box().GetComponentInChildren<MessageBox.SpriteLayout>().contentLabel.text);
		Assert.Equal("To the warehouse", Box().cancleButton.GetComponentInChildren<UILabel>().text);
		Tap(Box().cancleButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_military_division", "the warehouse opens");
	}

	[Fact]
	public void FriendGiftsAreListedAndCollected()
	{
		OpenFriends();
		GoTo("Content/BtnGifts", "sc_friend_gift");
		Tap(Find("Content/BtnRefresh"));
		RunUntil(() => Find("Content/Gifts").transform.childCount == 2, "the gifts show");
		Assert.Equal(new[] { "Bran:FP  10", "Cora:FP  20" }, Find("Content/Gifts").transform.Cast<Transform>().Select(t => t.Find("Label Name").GetComponent<UILabel>().text + ":" + t.Find("Label Gift").GetComponent<UILabel>().text));

		Tap(Find("Content/Gifts").transform.GetChild(1).Find("BtnCollect").gameObject);
		RunUntil(() => Find("Content/Gifts").transform.childCount == 1, "the gift collected leaves");
		Assert.Equal("5002", Server.Requests.Single(r => r.Path == "member/friend_relation/receive_gift").Form["friend_id"]);
		Assert.Equal(1210, CommCtrl.memberMe.coin);
		RunUntil(() => Shown("Content/MessageWindow/Window"), "the message window shows");
		Assert.Equal("Receive gift success.", Text("Content/MessageWindow/Window/Label Content"));
		Tap(Find("Content/MessageWindow/Window/BtnClose"));
		Assert.False(Shown("Content/MessageWindow/Window"));
	}

	[Fact]
	public void GuildCreationPageOpensAndItsButtonsSendNothing()
	{
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnGuild", "sc_create_guild");
		int sent = Server.Requests.Count;
		Tap(Find("Content/BtnSearch"));
		Tap(Find("Content/BtnCreate"));
		Host.Frames(10);
		Assert.Equal(sent, Server.Requests.Count);
		GoTo("Content/BtnBack", "sc_basement");
	}

	static readonly string[] CollectionUnits = { "10", "11", "12", "13", "21", "22", "23" };

	/// <summary>Opens the collection from the basement, the server counting seven friendly units of which 10, 12 and 22
	/// are owned; the block of their cells.</summary>
	static Transform OpenCollection()
	{
		Server.Answer("unit/friendly_list", "{\"error\":0,\"data\":{\"items\":[" + string.Join(",", CollectionUnits.Select(u => "{\"unit_id\":\"" + u + "\",\"skin_code\":\"" + u + "\",\"element_type\":1}")) + "]}}");
		Server.Answer("member/collection_units", "{\"error\":0,\"data\":{\"items\":[\"10\",\"12\",\"22\"]}}");
		Server.Answer("unit/show", ServerData("unit/show").Replace("\"unit_id\":\"12\",", "\"unit_id\":\"12\",\"skill_code\":\"s12\",\"leader_skill_code\":\"l12\","));
		LandHome();
		GoTo("CommonUI/BottomUI/BtnBasement", "sc_basement");
		GoTo("Content/BtnCollection", "sc_collection");
		RunUntil(() => Find("Content/Units/Collection Unit List(Clone)") != null, "the collection shows");
		return Find("Content/Units").transform.GetChild(0);
	}

	static string[] DetailLabels(string parent)
	{
		return new[] { "unit_name", "skill_name", "leader_skill_name" }.Select(f => Find(parent + "/Label " + f).GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void CollectionShowsEveryFriendlyUnitTheUnknownOnesAsUnknown()
	{
		Transform list = OpenCollection();
		Assert.Contains("member/collection_units", Paths());
		string[] cells = { "Unit1", "Unit2", "Unit3", "Unit4", "Unit5", "Unit6", "Unit7" };
		RunUntil(() => cells.All(c => list.Find(c + "/Icon").GetComponent<SpriteRenderer>().sprite != null), "the cells are set");
		Assert.Equal(CollectionUnits, cells.Select(c => list.Find(c).GetComponent<CollectionUnitItem>().unitID));
		Assert.False(list.Find("Unit8").gameObject.activeSelf);
		// the owned units' icons from their bundles, the others unknown
		Assert.Equal(new[] { "10_icon", "collection_icon_question", "12_icon", "collection_icon_question", "collection_icon_question", "22_icon", "collection_icon_question" }, cells.Select(c => list.Find(c + "/Icon").GetComponent<SpriteRenderer>().sprite.texture.name));

		UICamera.lastTouchPosition = list.Find("Unit2").position;
		Tap(list.gameObject);
		Assert.True(list.gameObject.activeSelf);
		Assert.Equal(string.Empty, Find("Content/Detail/Label unit_name").GetComponent<UILabel>().text);
		// an owned unit in the middle column opens its detail
		UICamera.lastTouchPosition = list.Find("Unit3").position;
		Tap(list.gameObject);
		RunUntil(() => Find("Content/Detail/Large Image") != null && Find("Content/Detail/Large Image").GetComponent<UITexture>().mainTexture != null, "the large image shows");
		Assert.Equal("12_large", Find("Content/Detail/Large Image").GetComponent<UITexture>().mainTexture.name);
		Assert.False(list.gameObject.activeSelf);
		Assert.Equal(new[] { "Kaede", "Ember Lance", "Ember" }, DetailLabels("Content/Detail"));

		// the detail closes back to the list, where another owned unit opens its own
		Tap(Find("Content/Detail/BtnClose"));
		Assert.True(list.gameObject.activeSelf);
		UICamera.lastTouchPosition = list.Find("Unit6").position;
		Tap(list.gameObject);
		RunUntil(() => Find("Content/Detail/Large Image").GetComponent<UITexture>().mainTexture.name == "22_large", "the second unit's large image shows");
		Assert.False(list.gameObject.activeSelf);
		Assert.Equal(new[] { "Rook", "None", "None" }, DetailLabels("Content/Detail"));
	}

	/// <summary>The large picture in the middle of the collection's view, where a swipe stops.</summary>
	static string CenteredPicture()
	{
		Transform middle = Find("Content/Detail/View/Grid").transform.Cast<Transform>().OrderBy(h => Mathf.Abs(h.position.x)).First();
		Texture picture = middle.Find("Picture").GetComponent<Renderer>().material.mainTexture;
		return picture == null ? null : picture.name;
	}

	[Fact]
	public void CollectionViewShowsTheOwnedUnitsLargePicturesOneSwipeAtATime()
	{
		Transform list = OpenCollection();
		Tap(Find("Content/BtnView"));
		Assert.False(list.gameObject.activeSelf);
		// each swipe brings the next owned unit to the middle with its name and skills, after the last the first again
		string[] units = { "10|Momona|None|None", "12|Kaede|Ember Lance|Ember", "22|Rook|None|None", "10|Momona|None|None" };
		for (int i = 0; i < units.Length; i++)
		{
			if (i > 0) Swipe(Find("Content/Detail/View/Grid/Holder1/Picture"), -640f);
			string[] unit = units[i].Split('|');
			RunUntil(() => CenteredPicture() == unit[0] + "_large", unit[1] + "'s large picture shows");
			Assert.Equal(unit.Skip(1), DetailLabels("Content/Detail/View Labels"));
		}
		Assert.False(Shown("Content/Detail/Label unit_name"));

		Tap(Find("Content/Detail/BtnClose"));
		Assert.True(list.gameObject.activeSelf);
		Assert.False(Shown("Content/Detail/View/Grid/Holder1/Picture"));
		Assert.True(Shown("Content/Detail/Label unit_name"));
	}
}
