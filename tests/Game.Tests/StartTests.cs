using System.Linq;
using UnityEngine;
using Velnelix.ServerAccess;
using Xunit;

/// <summary>The program's start: title screen, registration, login, download check.</summary>
public class StartTests : GameTest
{
	/// <summary>The title scene: the controller with its requests and movie, and the touch button.</summary>
	static GameObject BuildTitleScene()
	{
		GameObject root = Make("TitleScreen");
		GameObject screen = Make("Title", root);
		GameObject touch = MakeButton("TouchArea", screen);
		ButtonMessageHandler sender = touch.AddComponent<ButtonMessageHandler>();
		sender.messageName = "TitleScreen.TouchedTitleScreen";
		GameObject movieButton = MakeButton("BtnOpeningMovie", root);
		TitleScreenController title = root.AddComponent<TitleScreenController>();
		title.titleScreen = screen.transform;
		title.movieController = root.AddComponent<OpeningMovieController>();
		title.btnOpeningMovie = movieButton.GetComponent<UIButton>();
		title.apiMemberName = Make("APIMemberName", root).AddComponent<APIMemberName>();
		title.apiUpdateTimeZone = Make("APIUpdateTimeZone", root).AddComponent<APIUpdateTimeZone>();
		return touch;
	}

	[Fact]
	public void TitleTapSendsNameAndTimeZoneThenPlaysTheMovieAndLoadsTheDownloadCheck()
	{
		StoreLogin("token-1");
		GameObject touch = BuildTitleScene();
		Host.Frames(2);

		Tap(touch);
		RunUntil(() => Host.LevelsLoaded.Contains("sc_check_download"), "the download check loads");

		Assert.Equal(new[] { "check_member_name", "member/update_timezone" }, Paths());
		Assert.Equal("token-1", Server.Requests[1].Headers["X-ACCESS-TOKEN"]);
		Assert.Equal(new[] { "opening.mp4" }, Host.MoviesPlayed);
	}
}
