// Stand-in for the AdStore ad-tracking plugin: sends nothing; the calls only let the game run.
public static class AdStorePlugin
{
	public static void setConfig(string key, bool value) { }

	/// <summary>Reports the app's start to the ad network; nothing is sent here.</summary>
	public static void track(string appId, string appKey, string urlScheme) { }

	/// <summary>Reports a conversion event to the ad network; nothing is sent here.</summary>
	public static void doEvent(string appId, string conversionId, string eventName) { }
}
