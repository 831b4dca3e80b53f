/*
 * Caches the basic-info server data as a lazily loaded singleton. Instance calls LoadFromJson on
 * first access and returns that same object afterwards, and ResetData drops it so the next access
 * loads again. Item carries the master version, a version number for each data list and, for each
 * story, the area and stage that unlock it.
 */
namespace Velnelix.ServerResponse
{
    public class DataBasicInfo : LocalStorage<DataBasicInfo>
    {
        private static DataBasicInfo _Instance;
        public Item item;

        public class Item
        {
            public int master_version;
            public Version version;
            public StorySettings[] story_settings;
        }

        public class Version
        {
            public float unit_friendly_list;
            public float honor_list;
            public float story_settings;
            public float leader_skill_label_list;
            public float skill_label_list;
            public float equipment_list;
        }

        public class StorySettings
        {
            public int story_id;
            public StoryUnlockCondition unlock;
        }

        public class StoryUnlockCondition
        {
            public int area_id;
            public int stage_id;
        }

        public static DataBasicInfo Instance
        {
            get
            {
                if (_Instance == null)
                {
                    // A null result is not kept as loaded, so every later access tries the load
                    // again.
                    _Instance = LoadFromJson();
                }

                return _Instance;
            }
        }

        public static void ResetData()
        {
            _Instance = null;
        }
    }
}
