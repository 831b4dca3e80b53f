using System.Collections.Generic;
using Velnelix.Settings;

namespace Constants {
public static class AssetBundle {
	public static readonly Dictionary<string, string> BundlePaths;
	public static readonly string BaseURL = Velnelix.Settings.API.BUNDLE_HOST;

    static AssetBundle() {
		BundlePaths = new Dictionary<string, string>();

		System.Reflection.FieldInfo[] fields = typeof(PathName).GetFields();
		foreach (System.Reflection.FieldInfo fi in fields) {
			string val = fi.GetValue(null).ToString();
			if (!BundlePaths.ContainsKey(val)) {
				BundlePaths.Add(val, BaseURL + val + "/" + PlatformTarget + "{0}.unity3d");
			}
		}
	}

    public static string PlatformTarget {
        get {
#if UNITY_IPHONE
            return "ios_";
#elif UNITY_ANDROID
            return "android_";
#else
            return "pc_";
#endif
        }
    }

	public static class PathName {
		public const string ScenarioPerformer		= "scenario_character";
		public const string ScenarioBackground		= "missionbg";
		public const string Units					= "units";
		public const string Story					= "story";
		public const string Gacha					= "banner";
		public const string MissionBG				= "missionbg";
		public const string EventQuestBG			= "eventbg";
		public const string Equipment				= "equipment";
		public const string EventQuestBanner		= "eventquest_banner";
		public const string SummonADBanner			= "adbanner";
	}
}
}
