using System;
using UnityEngine;

/// <summary>
/// The levels' objects, made in code (the project has no scene files): what each scene holds, with the fields
/// that the scene sets in the inspector. Application.LoadLevel clears the old level and calls Build.
/// </summary>
public static partial class Scenes
{
	/// <summary>Makes the objects of the level; a level that is not made here stays empty.</summary>
	public static void Build(string level)
	{
		switch (level)
		{
			case "sc_opening_screen": Title(); break;
			case "sc_check_download": CheckDownload(); break;
			case "sc_asset_preloader": AssetPreloader(); break;
			case "sc_common": Common(); break;
			case "sc_news": News(); break;
			case "sc_top": Top(); break;
			case "sc_deck": Deck(); break;
			case "sc_basement": Basement(); break;
			case "sc_help": Help(); break;
			case "sc_maintain": Maintain(); break;
			case "sc_opening_scenario": OpeningScenario(); break;
			case "sc_register": Register(); break;
			case "sc_tutorial": Tutorial(); break;
			case "sc_friend": Friend(); break;
			case "sc_friend_friend": FriendFriend(); break;
			case "sc_present": PresentBox(); break;
			case "sc_friend_gift": FriendGifts(); break;
			case "sc_create_guild": CreateGuild(); break;
			case "sc_collection": Collection(); break;
		}
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A button as NGUI scenes have it: a sprite, a collider and a UIButton.</summary>
	public static GameObject MakeButton(string name, GameObject parent = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		return go;
	}

	/// <summary>A button that sends a message of the game when it is touched.</summary>
	public static GameObject MakeMessageButton(string name, string message, GameObject parent = null)
	{
		GameObject go = MakeButton(name, parent);
		go.AddComponent<ButtonMessageHandler>().messageName = message;
		return go;
	}
}
