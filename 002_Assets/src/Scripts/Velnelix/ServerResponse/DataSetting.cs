/// <summary>
/// Holds game-wide limits, prices, defaults and timer lengths as a cached singleton. Instance calls
/// LoadFromJson on first access and then returns the same object. Reload drops the cached object
/// and loads at once, so later reads of Instance see the new values. If a load returns null, the
/// next Instance access tries again, since the null check runs on every read.
/// </summary>
public class DataSetting : LocalStorage<DataSetting>
{
    private static DataSetting _Instance;

    public int MAX_COIN_COUNT;
    public int MAX_INVITATION_HOSTED_COUNT;
    public int MAX_GUILD_MEMBER_COUNT;
    public int ADDITIONAL_EQUIPMENT_COUNT;
    public int PRICE_OF_EXTEND_UNIT_LIMIT;
    public int DEFAULT_FRIEND_COUNT;
    public int PVP_REQUIRED_LEVEL;
    public int MAX_EQUIPMENT_COUNT;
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

    public static DataSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = LoadFromJson();
            }

            return _Instance;
        }
    }

    public static void Reload()
    {
        _Instance = null;
        _Instance = LoadFromJson();
    }
}
