/*
 * Declares response types in the Velnelix.ServerResponse namespace for mission-clear rewards and
 * the quest story tree. DataMissionSuccess.Reward carries earned exp and money, stage-clear and
 * level-up indicators, the new limits in LevelUpInfo, and any units gained. DataQuest keeps
 * stories keyed by an int. Each story nests areas, then stages, then missions and combos; missions
 * hold an Extra and combos a list of element conditions.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using UnityEngine;

namespace Velnelix.ServerResponse
{
    public class DataMissionSuccess : LocalStorage<DataMissionSuccess>
    {
        public Reward item;

        public class Reward
        {
            /// <summary>
            /// The on_ fields are ints rather than bools, so callers compare them with numbers.
            /// </summary>
            public int on_stage_clear;
            public long reward_user_exp;
            public long reward_money;
            public int on_member_level_up;
            public LevelUpInfo level_up_info;

            public List<RewardUnit> reward_units;
        }

        public class RewardUnit
        {

            public int unit_level;
            public string unit_id;
            public string member_unit_id;
        }

        public class LevelUpInfo
        {

            public int max_cost;
            /// <summary>
            /// Each raised limit comes as a pair: an on_*_up int next to the new maximum value.
            /// </summary>
            public int on_max_friend_count_up;
            public int on_max_stamina_up;
            public int max_friend_count;
            public int max_stamina;
            public int on_max_cost_up;
        }
    }

    public class DataQuest : LocalStorage<DataQuest>
    {
        /// <summary>
        /// Starts empty, so stories can be added by key without a null check.
        /// </summary>
        public Dictionary<int, DataQuestStory> stories = new Dictionary<int, DataQuestStory>();
    }

    public class DataQuestStory
    {
        public Item item;

        [System.Serializable]
        public class Item
        {
            public string name;
            public string description;

            public List<Area> areas;
        }

        [System.Serializable]
        public class Area
        {
            public int area_id;
            public string name;
            public string description;
            public int has_scenario_a;
            public int has_scenario_z;

            public List<Stage> stages;
        }

        [System.Serializable]
        public class Stage
        {
            public int story_id;
            public int area_id;
            public int stage_id;
            public string name;
            public string description;
            public int has_scenario_a;
            public int has_scenario_z;

            public List<Mission> missions;
            public List<Combo> combos;
        }

        [System.Serializable]
        public class Mission
        {
            public int mission_id;
            public string name;
            public string description;
            public int has_scenario_a;
            public int has_scenario_z;
            public int stamina;
            public string battle_count;

            public Extra extra;
        }

        [System.Serializable]
        public class Combo
        {
            public string name;
            public string description;
            /// <summary>
            /// rate is a double, the only fractional field in this tree.
            /// </summary>
            public double rate;
            public string combo_code;

            public List<string> element_condition; // 属性の配列
        }

        [System.Serializable]
        public class Extra
        {
            public string represent_element_type;
        }
    }
}
