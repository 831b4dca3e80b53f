using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;
using static WidgetTests;

/// <summary>The utilities the screens use: countdowns, marquee, typewriter, radio buttons, state machine, centering, scaling, loaders, touch effects.</summary>
public class UtilityTests : GameTest
{
	[Fact]
	public void TheCountdownShowsHoursAndMinutesLeftEachSecond()
	{
		UILabel label = Loaded<VELNELIXCountDown>(c => c.time = 3605f).GetComponent<UILabel>();
		Host.Frame();
		Assert.Equal("01:00", label.text);
		Host.Frames(30 * 7);
		Assert.Equal("00:59", label.text);
		label.GetComponent<VELNELIXCountDown>().setCountDown(10f);
		Host.Frames(30 * 6);
		Assert.Equal("00:00", label.text);
	}

	[Fact]
	public void TheMarqueeCopiesItsItemsAroundAndStartsOverAfterOneRound()
	{
		GameObject panel = Make("Marquee");
		GameObject items = Make("Items", panel);
		for (int i = 1; i <= 3; i++) Make("Button Scroll " + i, items);
		Loaded<SimpleMarquee>(panel, m => { m.rootMarqueeTransform = items.transform; m.cellWidth = 100; m.autoScroll = true; m.scrollVector = new Vector2(-150f, 40f); });
		Host.Frame();

		float[] xs = items.transform.Cast<Transform>().Select(t => t.localPosition.x).OrderBy(x => x).ToArray();
		Assert.Equal(Enumerable.Range(-6, 15).Select(i => i * 100f).ToArray(), xs);
		Host.Frames(29);
		Assert.Equal(-150f, panel.transform.localPosition.x, 2);
		Assert.Equal(0f, panel.transform.localPosition.y);
		RunUntil(() => panel.transform.localPosition.x > -10f, "the marquee starts over after 300 points", 40);
	}

	[Fact]
	public void TheTypewriterShowsTheDialogLetterByLetterKeepingColourMarksWhole()
	{
		GameObject line = Make("Dialog");
		line.AddComponent<UILabel>().bitmapFont = Make("Font").AddComponent<UIFont>();
		line.GetComponent<UILabel>().text = "Hi. [ff0000]Run[-] now, the gate is closing";
		Loaded<VelnelixTypewriterEffect>(line, t => t.charsPerSecond = 10);
		List<Message> finished = Heard("QuestStory.DialogFinished");
		List<string> shown = new List<string>();

		for (int i = 0; i < 30 && line.GetComponent<VelnelixTypewriterEffect>() != null; i++)
		{
			Host.Frames(3);
			shown.Add(line.GetComponent<UILabel>().text);
			if (i == 8) MessageManager.Send("QuestStory.ForceDialogToFinish");
		}

		Assert.Equal(new[] { "H", "Hi", "Hi." }, shown.Distinct().Take(3));
		Assert.DoesNotContain(shown, s => s.Contains("[ff0000]") && !s.Contains("[-]"));
		Assert.Equal("Hi. [ff0000]Run[-] now, the gate is closing", shown.Last());
		Assert.True(shown.Count < 12);
		Assert.Single(finished);
	}

	static GameObject RadioGroup(bool enableHandler)
	{
		GameObject root = Make("SortButtons");
		root.SetActive(false);
		RadioButtonHandler group = enableHandler ? root.AddComponent<RadioButtonEnableHandler>() : root.AddComponent<RadioButtonHandler>();
		group.playerPrefsName = "UnitList.Sort";
		group.defaultButtonID = "level";
		foreach (string id in new[] { "level", "rarity", "cost" })
		{
			GameObject button = MakeButton(id, root);
			Make("Background", button).AddComponent<UISprite>();
			RadioButtonClickHandler click = button.AddComponent<RadioButtonClickHandler>();
			click.rootRadioButton = root;
			click.buttonID = id;
			click.messageName = "UnitList.Sort";
			click.messageValue = id;
		}
		root.SetActive(true);
		Host.Frame();
		return root;
	}

	static bool[] Lit(GameObject root) { return root.transform.Cast<Transform>().Select(b => b.Find("Background").GetComponent<UISprite>().enabled).ToArray(); }

	[Fact]
	public void RadioButtonsLightOnlyTheChosenOneAndRememberIt()
	{
		List<Message> sorts = Heard("UnitList.Sort");
		GameObject root = RadioGroup(false);
		Assert.Equal(new[] { true, false, false }, Lit(root));

		Tap(root.transform.Find("cost").gameObject);
		Assert.Equal(new[] { false, false, true }, Lit(root));
		Assert.Equal("cost", sorts.Single().MessageValue);

		Object.DestroyImmediate(root);
		GameObject again = RadioGroup(true);
		Assert.Equal(new[] { true, true, false }, again.transform.Cast<Transform>().Select(b => b.GetComponent<UIButton>().isEnabled));
		Tap(again.transform.Find("level").gameObject);
		Assert.Equal(new[] { false, true, true }, again.transform.Cast<Transform>().Select(b => b.GetComponent<UIButton>().isEnabled));
		Assert.Equal("level", PlayerPrefs.GetString("UnitList.Sort"));
	}

	[Fact]
	public void TheStateMachineRunsTheHandlerOfEachKnownChangeAndRefusesOthers()
	{
		List<string> calls = new List<string>();
		VelnelixStateMachine machine = new VelnelixStateMachine();
		machine.AddState("Wait", "Attack", () => calls.Add(VelnelixStateMachine.currentState));
		machine.ChangeState("Wait");
		machine.ChangeState("Attack");
		machine.ChangeState("Wait");
		Assert.Equal("Attack", calls.Last());
		Assert.Contains("Warning: State Handler is not found for \"Attack\" => \"Wait\"", Host.Logs);
	}

	[Fact]
	public void CenteringAfterADragSpringsToTheNearestChildAndTellsTheChange()
	{
		GameObject panel = Make("Banners");
		panel.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 300f, 200f);
		UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
		GameObject grid = Make("Grid", panel);
		for (int i = 0; i < 3; i++)
		{
			GameObject banner = Make("Banner" + i, grid);
			banner.transform.localPosition = new Vector3(300f * i, 0f, 0f);
			banner.AddComponent<UIDragPanelContents>().draggablePanel = drag;
		}
		int changes = 0;
		VELNELIXCenterOnChild center = Loaded<VELNELIXCenterOnChild>(grid, c => c.ChangeCenterFunction = () => changes++);
		Host.Frame();
		Assert.Equal("Banner0", center.currentCenteredObject.name);

		GameObject second = grid.transform.GetChild(1).gameObject;
		UICamera.currentTouch.delta = new Vector2(-200f, 0f);
		UICamera.Notify(second, "OnPress", true);
		UICamera.Notify(second, "OnDrag", UICamera.currentTouch.delta);
		UICamera.Notify(second, "OnPress", false);
		RunUntil(() => panel.transform.localPosition.x == -300f, "the panel springs to the second banner");

		Assert.Same(second, center.currentCenteredObject);
		Assert.Equal(1, changes);
	}

	[Fact]
	public void TallScreensGrowTheRootAndThePanelsWithIt()
	{
		Screen.height = 1136;
		GameObject root = Make("UI Root");
		UIRoot uiRoot = root.AddComponent<UIRoot>();
		uiRoot.manualHeight = 960;
		root.AddComponent<UIRootScale>();
		GameObject list = Make("List", root);
		list.transform.localPosition = new Vector3(0f, 180f, 0f);
		UIPanel listPanel = list.AddComponent<UIPanel>();
		listPanel.clipRange = new Vector4(0f, 0f, 600f, 300f);
		Loaded<UIScrollPanelScale>(list, s => { s.uiRoot_ = uiRoot; s.uiPnl = listPanel; });
		GameObject menu = With<UIPanel>("Menu");
		menu.AddComponent<Camera>();
		UIPanel menuPanel = Loaded<UIPanelClippingAnchor>(menu, a => { a.uiPanel = a.GetComponent<UIPanel>(); a.uiRoot = uiRoot; a.side = UIAnchor.Side.TopLeft; a.pos = new Vector2(-320f, 480f); a.size = new Vector2(200f, 100f); }).uiPanel;
		Host.Frames(2);

		Assert.Equal(UIRoot.Scaling.FixedSize, uiRoot.scalingStyle);
		Assert.Equal(1136, uiRoot.manualHeight);
		Assert.Equal(new Vector4(0f, 0f, 600f, 476f), listPanel.clipRange);
		Assert.Equal(92f, list.transform.localPosition.y);
		Assert.Equal(new Vector4(-220f, 342f, 200f, 276f), menuPanel.clipRange);

		Screen.width = 768;
		Screen.height = 1024;
		Host.Frames(2);
		Assert.Equal(960, uiRoot.manualHeight);
		Assert.Equal(new Vector4(0f, 0f, 600f, 300f), listPanel.clipRange);
	}

	[Fact]
	public void PrefabHandlersMakeTheResourceUnderTheirParentOnTheirMessage()
	{
		GameObject menu = Host.CreatePrefab("Menu");
		new GameObject("Icon(Clone)").transform.parent = menu.transform;
		Host.AddResource("Prefab/Home/Menu", menu);
		GameObject anchor = Make("Anchor");
		Loaded<CreateResPrefabHandler>(h => { h.messageName = "Home.LoadMenu"; h.resFilePath = "Prefab/Home/Menu"; h.parent = anchor; });
		Loaded<CreateResNestedPrefabHandler>(h => { h.messageName = "Home.LoadNested"; h.resFilePath = "Prefab/Home/Menu"; h.parent = anchor; });
		List<Message> made = Heard("SubLoading.LoadPrefabFinished"), nested = Heard("SubLoading.LoadNestedPrefabFinished");

		MessageManager.Send("Home.LoadMenu");
		RunUntil(() => made.Count == 1, "the menu is made");
		MessageManager.Send("Home.LoadNested");
		RunUntil(() => nested.Count == 1, "the nested menu is made");

		Assert.Equal(new[] { "Menu", "Menu" }, new[] { made[0].MessageValue, nested[0].MessageValue });
		Assert.Equal(new[] { "Menu/Icon(Clone)", "Menu/Icon" }, anchor.transform.Cast<Transform>().Select(t => t.name + "/" + t.GetChild(0).name));
		Assert.True(anchor.transform.GetChild(0).gameObject.activeInHierarchy);
	}

	[Fact]
	public void BundleLoadersDownloadABundleOnceAndHandOutItsAssets()
	{
		PlayerPrefs.SetString(LocalStorage<DataAssetBundleList>.StorageKey, "{\"assets\":{\"equipment\":{\"w001\":{\"BundleName\":\"w001\",\"VersionNumber\":1}},\"story\":{\"area_1\":{\"BundleName\":\"area_1\",\"VersionNumber\":4}}}}");
		Texture2D sword = new Texture2D(64, 32);
		Host.AddBundleAsset(string.Format(Constants.AssetBundle.BundlePaths["equipment"], "w001"), "w001", sword);
		GameObject map = Host.CreatePrefab("area_1_map");
		Host.AddBundleAsset(string.Format(Constants.AssetBundle.BundlePaths["story"], "area_1"), "area_1_map", map);
		Server.Answer("bundles/equipment/pc_w001.unity3d", "bundle");
		Server.Answer("bundles/story/pc_area_1.unity3d", "bundle");
		EqptImageLoader[] weapons = { Make("Weapon").AddComponent<EqptImageLoader>(), Make("Weapon2").AddComponent<EqptImageLoader>() };
		PrefabBundleLoader areas = Make("Areas").AddComponent<PrefabBundleLoader>();

		weapons[0].StartCoroutine(weapons[0].downloadImage("w001"));
		areas.StartCoroutine(areas.DownloadBundle("story", "area_1"));
		RunUntil(() => weapons[0].sprite != null && areas.bundle != null, "the bundles are downloaded");
		weapons[1].StartCoroutine(weapons[1].downloadImage("w001"));
		areas.StartCoroutine(areas.loadPrefab("area_1_map"));
		Host.Frame();
		weapons[0].StartCoroutine(weapons[0].DownloadBundle("equipment", "w999"));
		weapons[1].LoadTexture("w002");

		Assert.True(weapons.All(w => w.sprite.texture == sword && w.sprite.name == "w001"));
		Assert.Same(map, areas.prefab);
		Assert.Single(Paths(), p => p == "bundles/equipment/pc_w001.unity3d");
		Assert.Null(weapons[0].bundle);
		Assert.Contains("Warning: Missing bundle version : equipment , w999", Host.Logs);
		Assert.Contains("Warning: Can not load asset: w002", Host.Logs);
	}

	[Fact]
	public void TouchEffectsAreSpawnedFromThePoolAndGoBackToIt()
	{
		GameObject spark = Host.CreatePrefab("TapSpark");
		spark.AddComponent<ParticleSystem>().duration = 0.5f;
		GameObject trail = Host.CreatePrefab("DragTrail");
		trail.AddComponent<ParticleSystem>();
		GameObject effects = Make("Effects");
		Loaded<SpawnPool>(effects, p => { p.poolName = "TouchEffects"; p.prefabList.Add(spark.transform); p.prefabList.Add(trail.transform); });
		Camera camera = Make("Camera").AddComponent<Camera>();
		Loaded<TouchEffectParticleController>(t => { t.poolName = "TouchEffects"; t.touchParticleName = "TapSpark"; t.dragParticleName = "DragTrail"; t.cam = camera; });
		Transform Effect(string name) { return effects.transform.Cast<Transform>().Single(t => t.name.StartsWith(name)); }

		Host.Touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(10f, 20f) });
		Host.Frame();
		Transform tapEffect = Effect("TapSpark");
		Assert.True(tapEffect.gameObject.activeSelf && tapEffect.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(new Vector3(10f, 20f, 0f), tapEffect.position);
		Host.Touches[0] = new Touch { phase = TouchPhase.Moved, position = new Vector2(30f, 40f) };
		Host.Frame();
		Host.Touches[0] = new Touch { phase = TouchPhase.Moved, position = new Vector2(50f, 60f) };
		Host.Frame();
		Assert.Equal(new Vector3(50f, 60f, 0f), Effect("DragTrail").position);
		Host.Touches[0] = new Touch { phase = TouchPhase.Ended, position = new Vector2(50f, 60f) };
		Host.Frame();
		Host.Touches.Clear();
		Assert.False(Effect("DragTrail").gameObject.activeSelf);
		Assert.True(tapEffect.gameObject.activeSelf);
		Host.Frames(20);
		Assert.False(tapEffect.gameObject.activeSelf);
	}
}
