/*
 * Base64 and parse helpers.
 */
using System;
using System.Text;

public class StringTools
{
	public StringTools ()
	{
	}

	public static string strToStr64(string str)
	{
		// Encoding.Unicode is UTF-16 little-endian, two bytes per char, so "A" becomes "QQA=".
		return Convert.ToBase64String(Encoding.Unicode.GetBytes(str));
	}
	
	public static string strToStr64USAscii(string str)
	{
		// Non-ASCII characters become '?'. str64ToStr decodes UTF-16, so it does not reverse this
		// method.
		return Convert.ToBase64String(Encoding.ASCII.GetBytes(str));
	}
	
	public static string str64ToStr(string str64)
	{
		return Encoding.Unicode.GetString(Convert.FromBase64String(str64));
	}

	public static int StringToInt(string str, int defaultValue)
	{
		// Any failure, including null, bad format or overflow, returns defaultValue.
		try {
			return Int32.Parse (str);
		} catch {
			return defaultValue;
		}
	}

	public static long StringToLong(string str, long defaultValue)
	{
		try {
			return Int64.Parse (str);
		} catch {
			return defaultValue;
		}
	}

}
