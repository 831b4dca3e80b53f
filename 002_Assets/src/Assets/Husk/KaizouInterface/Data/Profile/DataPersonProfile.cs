/*
 * Holds the profile of a member other than the player, split into member and guild parts; string
 * fields default to empty and int fields to 0. Unlike the other profile types, the PvP win and
 * loss counts sit in the guild part, and the member part carries an is_guild_member int.
 */
using UnityEngine;

using Newtonsoft.Json;

public class DataPersonProfile : LocalStorage<DataPersonProfile>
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

        public string member_level = string.Empty;

        public string member_description = string.Empty;

        public string friend_count = string.Empty;

        public string honor_level = string.Empty;

        public string shop_element_type = string.Empty;

        public string shop_type = string.Empty;

        public string guild_id = string.Empty;

        public string unit_id = string.Empty;

        public string unit_level = string.Empty;

        public int is_guild_member = 0;
    }

    public class Guild
    {
        public string guild_id  = string.Empty;

        public string affinity_type = string.Empty;

        public string guild_name = string.Empty;

        public string guild_level = string.Empty;

        public int pvp_won_count = 0;

        public int pvp_lost_count = 0;
    }
}
