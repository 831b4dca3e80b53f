using UnityEngine;

/// <summary>
/// PlayerPrefsの読み出しを行うヘルパー
/// </summary>
public static class WinPlayerPrefsHelper
{
    /// <summary>
    /// キーに保存された文字列を取得する（無ければ空文字）
    /// </summary>
    public static string getString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }
}
