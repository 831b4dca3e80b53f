// Stand-in for the Unity engine's static services (Application, Time, PlayerPrefs, Resources, Debug,
// Screen, SystemInfo, Input, Caching): values kept in memory, on the stand-in's own clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static bool isLoadingLevel { get { return Host.IsLoadingLevel; } }
		public static int targetFrameRate { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static void LoadLevel(string name) { Host.LoadLevel(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadLevel(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.LoadLevel(name, true); }
		public static void OpenURL(string url) { Host.UrlsOpened.Add(url); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float delta)
		{
			frameCount++;
			unscaledDeltaTime = delta;
			unscaledTime += delta;
			deltaTime = delta * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.GetResource(path); }
		public static Object Load(string path, Type systemTypeInstance) { Object asset = Load(path); return systemTypeInstance.IsInstanceOfType(asset) ? asset : null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.WriteLog("Log", message); }
		public static void LogWarning(object message) { Host.WriteLog("Warning", message); }
		public static void LogError(object message) { Host.WriteLog("Error", message); }
		public static void LogException(Exception exception) { Host.WriteLog("Exception", exception); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
		public static int sleepTimeout { get; set; }
	}

	public static class Handheld
	{
		/// <summary>Nothing is shown: the movie is only recorded, as if the player watched it to the end.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Host.MoviesPlayed.Add(path);
			return true;
		}
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "stand-in"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class Input
	{
		public static int touchCount { get { return Host.Touches.Count; } }
		public static Touch GetTouch(int index) { return index < Host.Touches.Count ? Host.Touches[index] : new Touch(); }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Caching
	{
		static readonly HashSet<string> cached = new HashSet<string>();
		internal static void Add(string url, int version) { lock (cached) cached.Add(url + "#" + version); }
		internal static void Clear() { lock (cached) cached.Clear(); }
		public static bool IsVersionCached(string url, int version) { lock (cached) return cached.Contains(url + "#" + version); }
		public static bool MarkAsUsed(string url, int version) { return IsVersionCached(url, version); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, Menu = 319 }
}
