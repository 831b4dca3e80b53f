using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The social part: friends, requests, profiles, patrol, invitation, presents, collection, guild.</summary>
public class SocialTests : GameTest
{
	static GameObject Find(string path) { return GameObject.Find(path); }

	/// <summary>Whether the child of the object at the path is shown (GameObject.Find sees only shown objects).</summary>
	static bool Shown(string parent, string child) { return Find(parent).transform.Find(child).gameObject.activeSelf; }

	static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	/// <summary>A logged-in player's launch: the preloader fetches the player and the masters, then the home.</summary>
	static void LandHome()
	{
		StoreLogin("token-1");
		Host.BuildScene = Scenes.Build;
		Application.LoadLevel("sc_asset_preloader");
		RunUntil(() => Find("Content/BtnClose") != null, "the home screen shows the news");
		Host.Frames(2);
	}

	static void GoTo(string button, string level)
	{
		Tap(Find(button));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == level, level + " loads");
		Host.Frames(2);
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

	[Fact]
	public void FriendListShowsTheFriendsTheirCountAndThePatrol()
	{
		OpenFriends();

		Assert.Contains("user/my/friend/list", Paths());
		Assert.Equal(new[] { "Bran", "Cora", "Dirk" }, Rows("Content/OwnFriendList/Table"));
		Assert.Equal("3/30", Text("Content/OwnFriends/Label Amount"));
		Assert.True(Shown("Content/OwnFriends", "PatrolIcon3"));
		Assert.False(Shown("Content/OwnFriends", "PatrolIcon4"));
		Assert.True(Shown("Content/OwnFriends", "BtnPatrol"));
		Assert.False(Shown("Content/OwnFriends", "Label PatrolOver"));
	}
}
