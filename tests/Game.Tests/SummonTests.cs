using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The summon screen, from the home screen's summon button: types, lotteries, draws, line-up, detail.</summary>
public class SummonTests : GameTest
{
	const string View = "Content/View/";

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	/// <summary>A player who has the summon banners of the bundle lists cached lands on the home screen through
	/// the download check and opens the summons.</summary>
	static void OpenSummons(bool visitedBefore = true)
	{
		StoreLogin("token-1");
		PlayerPrefs.SetString("RegisterFlowManager_Finish", string.Empty);
		PlayerPrefs.SetInt("IsTutorialEnd", 1);
		if (visitedBefore) PlayerPrefs.SetString("First_To_Summon", "true");
		foreach (string list in new[] { "banner", "adbanner" })
		{
			string bundle = (list == "banner" ? "summon_banner" : "ad_banner") + "_en_US";
			Server.Answer("bundles/" + list + "/bundleControlJSONFile.json", "{\"error\":0,\"data\":{\"items\":[{\"BundleName\":\"" + bundle + "\",\"VersionNumber\":1}]}}");
			WWW cached = WWW.LoadFromCacheOrDownload(string.Format(Constants.AssetBundle.BundlePaths[list], bundle), 1);
			RunUntil(() => cached.isDone, "the banners are cached");
		}
		Host.BuildScene = Scenes.Build;
		Application.LoadLevel("sc_check_download");
		RunUntil(() => Shown("Content/BtnClose"), "the home screen shows the news");
		Tap(GameObject.Find("Content/BtnClose"));
		RunUntil(() => Shown("Content/TopScroll/Grid/BtnSummon"), "the top page shows");
		GameObject summon = GameObject.Find("Content/TopScroll/Grid/BtnSummon");
		UICamera.currentTouch.delta = new Vector2(-600f, 0f);
		UICamera.Notify(summon, "OnPress", true);
		UICamera.Notify(summon, "OnDrag", UICamera.currentTouch.delta);
		UICamera.currentTouch.delta = Vector2.zero;
		UICamera.Notify(summon, "OnPress", false);
		Host.Frames(30);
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
		Assert.Equal("marquee_summon_lottery", Text(View + "Marquee/Label"));
	}
}
