/*
 * Holds the player's own profile with a member part and a guild part. The member part adds PvP
 * experience fields, win and loss counts and the highest honor level. Two computed properties read
 * the string fields: isShopCreated and honor_name.
 */
using UnityEngine;

using Newtonsoft.Json;

public class DataMyProfileShow : LocalStorage<DataMyProfileShow>
{
    public Profile item;

    public class Profile
    {
        public Member member;

        public Guild guild;
    }

    public class Member
    {
        public string member_id = string.Empty;

        public string member_name = string.Empty;

        public int pvp_exp = 0;

        public int pvp_won_count = 0;

        public int pvp_lost_count = 0;

        public int current_level_pvp_exp = 0;

        public int next_level_pvp_exp = 0;

        public string member_level = string.Empty;

        public string member_description = string.Empty;

        public string friend_count = string.Empty;

        public string honor_level = string.Empty;

        public string highest_honor_level = string.Empty;

        public string shop_element_type = string.Empty;

        public string shop_type = string.Empty;

        public string guild_id = string.Empty;

        public string unit_id = string.Empty;

        public string unit_level = string.Empty;

        public bool isShopCreated
        {
            get
            {
                int shopElemType = StringTools.StringToInt(this.shop_element_type, 0);
                int shopType      = StringTools.StringToInt(this.shop_type, 0);
                // True only when both values convert to non-zero, with 0 passed as the fallback.
                // For example, shop_element_type "3" with shop_type "0" gives false.
                return (shopElemType != 0) && (shopType != 0);
            }
        }

        // 会员の称号
        public string honor_name
        {
            get
            {
                // No null check here: int.Parse throws on the empty default, so honor_level must
                // be filled before this is read.
                return DataMasterHonorList.GetDisplayName(int.Parse(honor_level));
            }
        }
    }

    public class Guild
    {
        public string guild_id = string.Empty;

        public string affinity_type = string.Empty;

        public string guild_name = string.Empty;

        public string guild_level = string.Empty;
    }
}
