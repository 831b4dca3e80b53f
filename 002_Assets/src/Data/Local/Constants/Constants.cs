/*
 * Keys for PlayerPrefs entries, folder prefixes for image resources and integer codes for terminal
 * kinds. VersionKey groups the keys named after master-data lists. ResourcePath and TerminalType
 * use static fields rather than constants, so their values can be reassigned at run time.
 */
using Velnelix.Settings;
namespace Constants {
    /// <summary>
    /// PlayerPrefsのキー
    /// </summary>
    public class PlayerPrefsKeys {
        public class VersionKey {
            public const string UnitFriendlyList = "unit_friendly_list";
            public const string HonorList = "honor_list";
            public const string StorySettings = "story_settings";

            // スキルラベル
            public const string LeaderSkillList = "leader_skill_label_list";
            public const string SkillList = "skill_label_list";

            // 装備
            public const string EquipmentList = "equipment_list";
        }
        public const string ScenarioProgress = "ScenarioKey";

        // クエストチュートリアル
        public const string TutorialCurrentStep = "TutorialCurrentStep";
		public const string IsTutorialEnd = "IsTutorialEnd";

		// ガール一覧から選択したガールのID
        public const string SelectedLotteryIndex = "SelectedLotteryIndex";

        // メンテナンスURL
        public const string MaintainUrl = "MaintainUrl";
        //アプリケーション言語
        public const string SystemLanguage = "SystemLanguage";
        
    }

    /// <summary>
    /// バンドルパス
    /// </summary>
    public static class ResourcePath
    {
        /// <summary>
        /// Each prefix ends in a slash so a file name can be appended directly; Unit and
        /// ElementType share the same folder.
        /// </summary>
        public static string ImagePath = "img/";
        public static string Icon = "img/char/icon/";
        public static string CharMiddle = "img/char/middle/";
        public static string CharLarge = "img/char/large/";
        public static string Background = "img/common/background/";
        public static string Unit = "img/unit/";
        public static string ElementType = "img/unit/";
    }



    /// <summary>
    /// 端末種類
    /// </summary>
    public class TerminalType {
        /// <summary>
        /// Plain ints rather than an enum, so comparisons are against these values as they stand.
        /// </summary>
        public static int iOS = 2;
        public static int Android = 3;
    }

}
