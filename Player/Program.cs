using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using MessageBox;
using ObmeRio.Register;
using UnityEngine;

/// <summary>
/// The program's start. It does the host's part and no more: starts the server stand-in and points the game's
/// settings at it, hands the game its resources and prefabs, makes each level's objects when the game loads it,
/// runs the frames, taps where a player would, and prints what the game does. It plays a new player's first
/// launch: the title, the download check, the opening, the registration with the first summon, the tutorial, its
/// battle, and the home screen.
/// </summary>
public static class Program
{
	static GameServer server;
	static int requestsShown;

	public static int Main()
	{
		using (server = new GameServer())
		{
			Velnelix.Settings.API.API_HOST = server.Url;
			Velnelix.Settings.API.BUNDLE_HOST = server.Url + "bundles/";
			Host.LogOutput = Environment.GetEnvironmentVariable("PLAYER_LOG") == null ? null : Console.Out;
			Host.AddResourcesFolder(Path.Combine(AppContext.BaseDirectory, "Resources"));
			Prefabs.Register();
			Host.BuildScene = level =>
			{
				Console.WriteLine("level loaded: " + level);
				Scenes.Build(level);
			};

			Application.LoadLevel("sc_opening_screen");
			Run(10);
			Tap("TitleScreen/Title/TouchArea");
			RunUntil(() => Application.loadedLevelName == "sc_register");
			Run(5);

			Type("Register/MemberName/NameInput", "Hero");
			Tap("Register/MemberName/BtnDecide");
			RunUntil(() => server.Requests.Any(r => r.Path == "check_member_name"));
			Run(30);
			GameObject.Find("Register/CharacterSelect").SendMessage("OnCharacterAnimationComplete");
			Tap("Register/CharacterSelect/SelectBox/Megami1");
			RunUntil(() => Box() != null);
			Console.WriteLine("box: " + Box().GetComponentInChildren<Normal>().contentLabel.text);
			Tap(Box().confirmButton.gameObject);
			RunUntil(() => GameObject.Find("GachaEffectPrefab(Clone)/GachaEffect(Clone)") != null);
			Tap("GachaEffectPrefab(Clone)/GachaEffect(Clone)");
			RunUntil(() => GameObject.Find("GachaEffectPrefab(Clone)/UnitDetail/TapArea") != null);
			Console.WriteLine("summoned: " + RegisterData.firstUnit.unit_name);
			Tap("GachaEffectPrefab(Clone)/UnitDetail/TapArea");
			RunUntil(() => Application.loadedLevelName == "sc_tutorial");

			UILabel dialog = null;
			RunUntil(() => (dialog = Label("Tutorial/Scenario/Dialog")) != null && dialog.text != string.Empty);
			while (Application.loadedLevelName == "sc_tutorial")
			{
				Console.WriteLine("tutorial: " + Label("Tutorial/Scenario/Name").text + ": " + dialog.text);
				Tap("Tutorial/Scenario/TouchArea");
				Run(2);
			}
			Console.WriteLine("token stored: " + CommData.Login.item.access_token);

			Battle();
			RunUntil(() => (dialog = Label("Tutorial/Scenario/Dialog")) != null && dialog.text != string.Empty);
			while (Application.loadedLevelName == "sc_tutorial")
			{
				Console.WriteLine("tutorial: " + Label("Tutorial/Scenario/Name").text + ": " + dialog.text);
				Tap("Tutorial/Scenario/TouchArea");
				Run(2);
			}
			RunUntil(() => Host.LevelsLoaded.Contains("sc_news"));
			Run(2);
			Console.WriteLine("home: " + Label("CommonUI/TopUI/Label Name").text + ", level " + Label("CommonUI/TopUI/Label Level").text);
		}
		return 0;
	}

	/// <summary>The tutorial battle: the player taps where its dialog points (fight, help, fever, a ready skill) until it ends.</summary>
	static void Battle()
	{
		string shown = null;
		Func<GameObject> fight = () => GameObject.Find("Battle/Fight Button");
		RunUntil(() => fight() != null);
		Console.WriteLine("battle: wave " + Label("Battle/Waves/Wave View/Label").text);
		Tap(fight());
		while (Application.loadedLevelName == "sc_battle_quest")
		{
			Run(1);
			UILabel dialog = Label("Battle/Tutorial/Dialog/Label");
			if (dialog != null && dialog.text != shown)
			{
				shown = dialog.text;
				Console.WriteLine("battle tutorial: " + shown + (shown.EndsWith("Step_3") || shown.EndsWith("Step_4") || shown.EndsWith("Step_7") ? string.Empty : ShowParties()));
				if (shown.EndsWith("Turn_1_Step_6")) Tap("Battle/System UI/Menu/Help/Background");
				if (shown.EndsWith("Turn_4_Step_1"))
				{
					RunUntil(() => fight() != null);
					Tap("Battle/Player Party/1/Unit/Skill");
				}
				continue;
			}
			if (fight() == null) continue;
			Console.WriteLine("battle: wave " + Label("Battle/Waves/Wave View/Label").text);
			Tap(GameObject.Find("Battle/Fever/Ready") != null ? GameObject.Find("Battle/Fever") : fight());
		}
	}

	/// <summary>The units' HP as their bars show it.</summary>
	static string ShowParties()
	{
		string text = "\n  party:";
		foreach (Pelsaza.Battle.UnitController unit in UnityEngine.Object.FindObjectOfType<Pelsaza.Battle.BattleManager>().playerPartyController.unitControllers.Where(u => u.battleUnit != null)) text += " " + unit.battleUnit.hp + "/" + unit.battleUnit.maxHp;
		text += "\n  enemies:";
		foreach (Pelsaza.Battle.UnitController unit in UnityEngine.Object.FindObjectOfType<Pelsaza.Battle.BattleManager>().enemyPartyController.unitControllers.Where(u => u.battleUnit != null)) text += " " + unit.battleUnit.hp + "/" + unit.battleUnit.maxHp;
		return text;
	}

	static MessageBoxView Box() { return UnityEngine.Object.FindObjectOfType<MessageBoxView>(); }

	static UILabel Label(string path)
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponent<UILabel>();
	}

	static void Type(string path, string text)
	{
		Console.WriteLine("type: " + text);
		GameObject.Find(path).GetComponent<UIInput>().value = text;
	}

	static void Tap(string path) { Tap(GameObject.Find(path)); }

	/// <summary>A touch: NGUI sends the touched object "OnClick".</summary>
	static void Tap(GameObject go)
	{
		Console.WriteLine("tap: " + NGUITools.GetHierarchy(go));
		UICamera.Notify(go, "OnClick", null);
	}

	static void RunUntil(Func<bool> condition)
	{
		for (int i = 0; i < 3000 && !condition(); i++) Run(1);
		if (!condition()) throw new Exception("the game stopped: " + string.Join("\n", Host.Logs.Where(l => !l.StartsWith("Log:")).Take(10)));
	}

	/// <summary>Runs frames, printing the requests that reach the server as they come.</summary>
	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame();
			foreach (Request request in server.Requests.Skip(requestsShown)) Console.WriteLine("request: " + request);
			requestsShown = server.Requests.Count;
		}
	}
}
