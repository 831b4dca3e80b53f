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
			case "sc_download": Download(); break;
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
			case "sc_unit": UnitList(); break;
			case "sc_sell": Sell(); break;
			case "sc_party": Party(); break;
			case "sc_party_select": PartySelect(); break;
			case "sc_powerup": PowerUp(); break;
			case "sc_evolution": Evolution(); break;
			case "sc_tipof_upgrade": TipOf("tipof_upgrade", VELNELIX.SCENE.POWERUP); break;
			case "sc_tipof_evolution": TipOf("tipof_evolution", "sc_evolution"); break;
			case "sc_create_usershop": CreateUserShop(); break;
			case "sc_recreate_usershop": RecreateUserShop(); break;
			case "sc_user_eqpt_store": UserEquipmentStore(); break;
			case "sc_equipment": Viewport(Equipment().gameObject); break;
			case "sc_military_division": MilitaryDivision(); break;
			case "sc_crystal_shop": CrystalShop(); break;
			case "sc_battle_pvp_entrance": PvpEntrance(); break;
			case "sc_pvp_battle": PvpBattle(); break;
			case "sc_battle_pvp_result": PvpResult(); break;
			case "sc_battle_pvp_honor_list": PvpHonorList(); break;
			case "sc_ranking": Ranking(); break;
			case "sc_quest_story": QuestStory(); break;
			case "sc_supporter": Supporter(); break;
			case "sc_event_quest": EventQuest(); break;
			case "sc_summon_list": SummonList(); break;
			case "sc_tipof_summon": TipOfSummon(); break;
			case "sc_summon_puzzle": SummonPuzzle(); break;
			case "sc_battle_quest": BattleQuest(); break;
			case "sc_battle_reward": BattleReward(); break;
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

	/// <summary>A back or close button as the scenes hold it: its touch also plays the back sound.</summary>
	public static GameObject BackSound(GameObject button)
	{
		button.AddComponent<AudioPlayCancelBtnClicked>();
		return button;
	}

	/// <summary>The level's BGM, as its scene holds it: the AudioRes sound (by its field's name) that plays when the level starts.</summary>
	static void Bgm(GameObject level, string sound)
	{
		AudioBehaviorHandler bgm = level.AddComponent<AudioBehaviorHandler>();
		bgm.methodName = "Start";
		bgm.audioBehavior = new AudioBehavior { actionName = "PlayBGM", soundName = sound };
	}

	/// <summary>A button that sends a message of the game when it is touched.</summary>
	public static GameObject MakeMessageButton(string name, string message, GameObject parent = null)
	{
		GameObject go = MakeButton(name, parent);
		go.AddComponent<ButtonMessageHandler>().messageName = message;
		return go;
	}
}
