using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using Velnelix.ServerResponse;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game's scripts as a scene would: a fresh engine stand-in for each test, the server stand-in the
/// game's settings point at, and the helpers a scene's setup needs.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected static readonly GameServer Server = StartServer();

	static GameServer StartServer()
	{
		GameServer server = new GameServer();
		Velnelix.Settings.API.API_HOST = server.Url;
		Velnelix.Settings.API.BUNDLE_HOST = server.Url + "bundles/";
		return server;
	}

	protected GameTest()
	{
		Host.Reset();
		// the same draws each run: a critical hit or a skill's trigger comes where it came before
		UnityEngine.Random.seed = 1;
		Server.Reset();
		ClearStaticCaches();
		Host.AddResourcesFolder(Path.Combine(AppContext.BaseDirectory, "Resources"));
		Prefabs.Register();
		MakeMessageBoxPool();
	}

	public void Dispose() { Host.Reset(); }

	/// <summary>The game keeps what it loaded in static fields; a new test starts as a new run of the game.</summary>
	static void ClearStaticCaches()
	{
		foreach (FieldInfo field in typeof(CommData).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
		{
			if (!field.IsLiteral && !field.IsInitOnly && field.FieldType != typeof(object)) field.SetValue(null, null);
		}
		AssetBundleList.bundleList = new DataAssetBundleList();
		AssetBundleList.downloadList.Clear();
		AssetBundleManager.UnloadAll();
		foreach (Type type in new[] { typeof(DataMemberPartyList), typeof(Setting), typeof(DataSetting), typeof(DataBasicInfo) })
		{
			type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Single(f => f.Name.ToLower() == "_instance").SetValue(null, null);
		}
		SceneManager.LoadedSceneHistory.Clear();
		typeof(BaseRequest).GetField("displayReconnectMessage", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}

	/// <summary>The game makes its one message box pool once and keeps it, and the box queue binds itself to it
	/// once; a test is a new run of the game, so it makes the pool and binds the queue again.</summary>
	static void MakeMessageBoxPool()
	{
		GameObject pool = (GameObject)Object.Instantiate(Resources.Load("Prefab/Pools/Message Box Pool"));
		pool.name = "MessageBoxPool";
		DaemonManager.Add(pool);
		BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
		typeof(MessageBox.MessageWindowQueue).GetField("boxQueue", statics).SetValue(null, new System.Collections.Generic.Queue<MessageBox.MessageBoxController>());
		typeof(MessageBox.MessageWindowQueue).GetField("instance", statics).SetValue(null, PathologicalGames.PoolManager.Pools["Message Box"].gameObject.AddComponent<MessageBox.MessageWindowQueue>());
	}

	protected static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A button as NGUI scenes have it: a sprite, a collider and a UIButton.</summary>
	protected static GameObject MakeButton(string name, GameObject parent = null) { return Scenes.MakeButton(name, parent); }

	/// <summary>A touch on the object: NGUI sends it "OnClick" when its collider is on.</summary>
	protected static void Tap(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		Assert.True(go.activeInHierarchy && (collider == null || collider.enabled), go.name + " cannot be touched");
		UICamera.Notify(go, "OnClick", null);
	}

	protected static GameObject Find(string path) { return GameObject.Find(path); }

	protected static bool Shown(string path) { return GameObject.Find(path) != null; }

	protected static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	/// <summary>The buttons under the object that can't be pressed (their collider is off), by name.</summary>
	protected static string Unpressable(string path) { return string.Join(",", GameObject.Find(path).GetComponentsInChildren<Collider>().Where(c => !c.enabled).Select(c => c.name)); }

	/// <summary>Touches the button and waits for the level it loads.</summary>
	protected static void GoTo(string button, string level)
	{
		Tap(GameObject.Find(button));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == level, level + " loads");
		Host.Frames(2);
	}

	/// <summary>A swipe across a draggable panel, from the object, by dx.</summary>
	protected static void Swipe(GameObject go, float dx)
	{
		UICamera.currentTouch.delta = new Vector2(dx, 0f);
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnDrag", UICamera.currentTouch.delta);
		UICamera.currentTouch.delta = Vector2.zero;
		UICamera.Notify(go, "OnPress", false);
		Host.Frames(30);
	}

	protected static void StoreLogin(string token)
	{
		PlayerPrefs.SetString(LocalStorage<DataLogin>.StorageKey, "{\"item\":{\"access_token\":\"" + token + "\",\"in_review\":0}}");
	}

	/// <summary>A registered player starts the game at the title and touches it.</summary>
	protected static void TouchTitle()
	{
		StoreLogin("token-1");
		Host.BuildScene = Scenes.Build;
		Application.LoadLevel("sc_opening_screen");
		Host.Frame();
		Tap(GameObject.Find("TitleScreen/Title/TouchArea"));
	}

	/// <summary>The server stand-in's data file for the path, for a test to answer with a changed copy of it.</summary>
	protected static string ServerData(string path) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServerData", path + ".json")); }

	/// <summary>A returning player, registered and past the tutorial, starts the game at the title; its touch loads the
	/// download check, which fetches the masters; the preloader fetches the player's data and the news shows.</summary>
	protected static void LandHome()
	{
		PlayerPrefs.SetString("RegisterFlowManager_Finish", string.Empty);
		PlayerPrefs.SetInt("IsTutorialEnd", 1);
		TouchTitle();
		RunUntil(() => GameObject.Find("Content/BtnClose") != null, "the home screen shows the news");
		Host.Frames(2);
	}

	protected static void RunUntil(Func<bool> condition, string what, int maxFrames = 3000)
	{
		Assert.True(Host.RunUntil(condition, maxFrames), "never happened: " + what + "\n" + string.Join("\n", Host.Logs.Where(l => !l.StartsWith("Log:")).Take(20)));
	}

	protected static string[] Paths() { return Server.Requests.Select(r => r.Path).ToArray(); }

	/// <summary>The message box on the screen, if any.</summary>
	protected static MessageBox.MessageBoxView Box() { return Object.FindObjectOfType<MessageBox.MessageBoxView>(); }
}
