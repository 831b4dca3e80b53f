/*
 * Models a supporter response kept through LocalStorage. Item splits supporters into friends and
 * players arrays, and each Supporter carries the member's name, level and last activity time with
 * the unit's level, growth type and its skill and leader-skill codes, names and descriptions.
 */
using System.Collections.Generic;

namespace Velnelix.ServerResponse
{
    public class DataSupporters : LocalStorage<DataSupporters>
    {
        public Item item;

        public class Item
        {
            public Supporter[] friends;
            public Supporter[] players;
            /// <summary>
            /// Starts as an empty list rather than null, so callers can add to it directly.
            /// </summary>
            public List<Supporter> allSupporters = new List<Supporter>();
        }

        public class Supporter
        {
            public string skill_name;
            public string leader_skill_name;
            public int member_level;
            public int unit_level;
            public string last_active_at;
            public string skill_description;
            public string member_name;
            public string unit_id;
            public string skill_code;
            public string leader_skill_description;
            public int unit_growth_type;
            public string member_id;
            public string leader_skill_code;
            public int honor_level;
            public string member_unit_id;
            public int skill_level;
            public string skill_turnover_rate;
        }
    }
}
