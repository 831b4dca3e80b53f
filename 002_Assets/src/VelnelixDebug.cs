/// <summary>
/// Debugの代わりに使うログ出力です。
/// </summary>
public static class VelnelixDebug
{
	public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message);
	}
}
