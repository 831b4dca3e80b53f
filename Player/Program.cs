using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// The program's start. It does the host's part and no more: starts the server stand-in and points the game's
/// settings at it, hands the game its resources and prefabs, makes each level's objects when the game loads it,
/// runs the frames, taps where a player would, and prints what the game does.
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
			Host.AddResourcesFolder(Path.Combine(AppContext.BaseDirectory, "Resources"));
			Prefabs.Register();
			Host.LogOutput = Environment.GetEnvironmentVariable("PLAYER_LOG") == null ? null : Console.Out;
			Host.BuildScene = level =>
			{
				Console.WriteLine("level loaded: " + level);
				Scenes.Build(level);
			};

			Application.LoadLevel("sc_opening_screen");
			Run(10);
			Console.WriteLine("tap: the title screen");
			UICamera.Notify(GameObject.Find("TitleScreen/Title/TouchArea"), "OnClick", null);
			Run(600);
		}
		return 0;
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
