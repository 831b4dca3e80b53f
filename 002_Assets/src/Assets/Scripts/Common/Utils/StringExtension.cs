/// <summary>
/// String Extension.
/// </summary>
static class StringExtension
{
	/// <summary>
	/// ローカライズした文字列を取得する.
	/// </summary>
	/// <returns>localized text.</returns>
	/// <param name="key">localization key.</param>
	public static string Localize(this string key)
	{
		return Localization.instance.Get(key);
	}

	/// <summary>
	/// int型に変換する.
	/// </summary>
	/// <returns>int value.</returns>
	/// <param name="value">value.</param>
	public static int ToInt(this string value)
	{
		return int.Parse(value);
	}

	/// <summary>
	/// int型に変換する。変換できない場合は既定値.
	/// </summary>
	/// <returns>int value.</returns>
	/// <param name="value">value.</param>
	/// <param name="defaultValue">value when it is not a number.</param>
	public static int ToInt(this string value, int defaultValue)
	{
		int result;
		return int.TryParse(value, out result) ? result : defaultValue;
	}

	/// <summary>
	/// long型に変換する。変換できない場合は既定値.
	/// </summary>
	/// <returns>long value.</returns>
	/// <param name="value">value.</param>
	/// <param name="defaultValue">value when it is not a number.</param>
	public static long ToLong(this string value, long defaultValue)
	{
		long result;
		return long.TryParse(value, out result) ? result : defaultValue;
	}
}
