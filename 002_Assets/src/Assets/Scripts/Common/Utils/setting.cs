/*
 * Loads game limits, prices and defaults once from the JSON text asset Setting in Resources, and
 * exposes each value as a static property. Setting.instance deserializes the asset into a
 * SettingValueContainer with Json.NET on first access and caches it. Every property below reads
 * through instance, so the first read of any one of them loads the whole file. Adding a value
 * needs a field in the container, a property in Setting and a matching key in the JSON.
 */
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Json.NET fills these public fields by name. A key missing from the JSON leaves its field at 0,
/// and JSON keys with no matching field are dropped.
/// </summary>
public class SettingValueContainer
{
	public int MAX_COIN_COUNT;
	public int MAX_INVITATION_HOSTED_COUNT;
	public int MAX_GUILD_MEMBER_COUNT;
	public int ADDITIONAL_EQUIPMENT_COUNT;
	public int PRICE_OF_EXTEND_UNIT_LIMIT;
	public int DEFAULT_FRIEND_COUNT;
	public int DEFAULT_MAX_UNIT_COUNT;
	public int PVP_REQUIRED_LEVEL;
	public int MAX_EQUIPMENT_COUNT;
	public int MAX_PVP_TURN_COUNT;
	public int REWARD_INVITATION_MEMBER_LEVEL;
	public int MAX_MONEY_COUNT;
	public int ADDITIONAL_UNIT_COUNT;
	public int MINUTES_OF_STAMINA;
	public int DEFAULT_EQUIPMENT_COUNT;
	public int MAX_PVP_TICKET_COUNT;
	public int DEFAULT_COST;
	public int MAX_PARTY_COUNT;
	public int MAX_UNIT_COUNT;
	public int QUEST_FRIEND_COIN_COUNT;
	public int QUEST_SUPPORTER_COIN_COUNT;
	public int MINUTES_OF_PVP_TICKET_COUNT;
	public int MAX_PATROL_FRIEND_COUNT;
	public int PRICE_OF_SHOP_RECREATE;
	public int MAX_FRIEND_COUNT;
	public int PRICE_OF_RECOVER_PVP_TICKETS;
	public int MAX_INVITATION_INVITED_COUNT;
	public int PRICE_OF_RECOVER_STAMINA;
	public int PRICE_OF_EXTEND_EQUIPMENT_LIMIT;
	public int DEFAULT_STAMINA;
	public int MAX_MEMBER_PRESENT_BOX_ITEM;
}

public class Setting
{
	/// <summary>
	/// The cached object is shared and its fields are public and writable. A change to instance.X
	/// therefore shows through the matching static property afterwards.
	/// </summary>
	static SettingValueContainer _instance = null;

	public static SettingValueContainer instance
	{
		get
		{
			if(_instance == null)
			{
				// Resources.Load returns null when the asset is missing, and reading
				// textAsset.text then throws NullReferenceException.
				TextAsset textAsset = Resources.Load("Setting", typeof(TextAsset)) as TextAsset;
				// If the text is the JSON literal null, the result is null and _instance stays
				// unset. The load then repeats on every access, and the properties throw.
				SettingValueContainer temp = JsonConvert.DeserializeObject<SettingValueContainer>(textAsset.text);
				_instance = temp;
			}
			return _instance;
		} 
	}

	/// <summary>
	/// Each property returns an int copy from the cached container without checking it, so a 0 here
	/// may mean the key was absent from the JSON.
	/// </summary>
	public static int MAX_COIN_COUNT
	{
		get{ return instance.MAX_COIN_COUNT;}
	}
	
	public static int MAX_INVITATION_HOSTED_COUNT
	{
		get{ return instance.MAX_INVITATION_HOSTED_COUNT;}
	}
	
	public static int MAX_GUILD_MEMBER_COUNT
	{
		get{ return instance.MAX_GUILD_MEMBER_COUNT;}
	}

	public static int ADDITIONAL_EQUIPMENT_COUNT
	{
		get{ return instance.ADDITIONAL_EQUIPMENT_COUNT;}
	}

	public static int PRICE_OF_EXTEND_UNIT_LIMIT
	{
		get{ return instance.PRICE_OF_EXTEND_UNIT_LIMIT;}
	}

	public static int DEFAULT_FRIEND_COUNT
	{
		get{ return instance.DEFAULT_FRIEND_COUNT;}
	}
	
	public static int DEFAULT_MAX_UNIT_COUNT
	{
		get{ return instance.DEFAULT_MAX_UNIT_COUNT;}
	}

	public static int PVP_REQUIRED_LEVEL
	{
		get{ return instance.PVP_REQUIRED_LEVEL;}
	}
	
	public static int MAX_EQUIPMENT_COUNT
	{
		get{ return instance.MAX_EQUIPMENT_COUNT;}
	}

	public static int MAX_PVP_TURN_COUNT
	{
		get{ return instance.MAX_PVP_TURN_COUNT;}
	}

	public static int REWARD_INVITATION_MEMBER_LEVEL
	{
		get{ return instance.REWARD_INVITATION_MEMBER_LEVEL;}
	}

	public static int MAX_MONEY_COUNT
	{
		get{ return instance.MAX_MONEY_COUNT; }
	}

	public static int ADDITIONAL_UNIT_COUNT
	{
		get{ return instance.ADDITIONAL_UNIT_COUNT; }
	}

	public static int MINUTES_OF_STAMINA
	{
		get{ return instance.MINUTES_OF_STAMINA; }
	}

	public static int DEFAULT_EQUIPMENT_COUNT
	{
		get{ return instance.DEFAULT_EQUIPMENT_COUNT; }
	}

	public static int MAX_PVP_TICKET_COUNT
	{
		get{ return instance.MAX_PVP_TICKET_COUNT; }
	}

	public static int DEFAULT_COST
	{
		get{ return instance.DEFAULT_COST; }
	}

	public static int MAX_PARTY_COUNT
	{
		get{ return instance.MAX_PARTY_COUNT; }
	}

	public static int MAX_UNIT_COUNT
	{
		get{ return instance.MAX_UNIT_COUNT; }
	}

	public static int QUEST_FRIEND_COIN_COUNT
	{
		get{ return instance.QUEST_FRIEND_COIN_COUNT; }
	}

	public static int QUEST_SUPPORTER_COIN_COUNT
	{
		get{ return instance.QUEST_SUPPORTER_COIN_COUNT; }
	}

	public static int MINUTES_OF_PVP_TICKET_COUNT
	{
		get{ return instance.MINUTES_OF_PVP_TICKET_COUNT; }
	}

	public static int MAX_PATROL_FRIEND_COUNT
	{
		get{ return instance.MAX_PATROL_FRIEND_COUNT; }
	}

	public static int PRICE_OF_SHOP_RECREATE
	{
		get{ return instance.PRICE_OF_SHOP_RECREATE; }
	}

	public static int MAX_FRIEND_COUNT
	{
		get{ return instance.MAX_FRIEND_COUNT; }
	}

	public static int PRICE_OF_RECOVER_PVP_TICKETS
	{
		get{ return instance.PRICE_OF_RECOVER_PVP_TICKETS; }
	}
	
	public static int MAX_INVITATION_INVITED_COUNT
	{
		get{ return instance.MAX_INVITATION_INVITED_COUNT; }
	}
	
	public static int PRICE_OF_RECOVER_STAMINA
	{
		get{ return instance.PRICE_OF_RECOVER_STAMINA; }
	}
	
	public static int PRICE_OF_EXTEND_EQUIPMENT_LIMIT
	{
		get{ return instance.PRICE_OF_EXTEND_EQUIPMENT_LIMIT; }
	}
	
	public static int DEFAULT_STAMINA
	{
		get{ return instance.DEFAULT_STAMINA; }
	}
	
	public static int MAX_MEMBER_PRESENT_BOX_ITEM
	{
		get{ return instance.MAX_MEMBER_PRESENT_BOX_ITEM; }
	}
}
