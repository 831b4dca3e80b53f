/*
 * Models the event quest stage list kept through LocalStorage. Each Item describes one event with
 * start and end times as strings, a length in hours, a play limit count and type, and combos
 * reused from DataQuestStory. Its missions hold a battle count, a clear flag, stamina and a
 * representative element type.
 */
using System.Collections.Generic;

namespace Velnelix.ServerResponse
{
    public class DataEventQuestStages : LocalStorage<DataEventQuestStages>
    {
		public Item[] items;

        public class Item
        {
            public string start_at;
            public int event_length_hour;
            public MissionInfo[] missions;
            public string name;
            public string description;
            public int event_quest_limit_count;
            public string event_quest_limit_type;
            public string end_at;
            public List<DataQuestStory.Combo> combos;
            public string stage_id;
            public string event_quest_id;
        }

        public class MissionInfo
        {
            public int battle_count;
            public int is_clear;
            public string stamina;
            public string mission_id;
            public string name;
            public string description;
            public ExtraInfo extra;
        }

        public class ExtraInfo
        {
            public int represent_element_type;
        }
    }
}
