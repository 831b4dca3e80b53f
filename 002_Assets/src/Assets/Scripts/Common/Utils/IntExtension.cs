/// <summary>
/// Int Extension.
/// </summary>
static class IntExtension
{
	/// <summary>
	/// long型に変換する.
	/// </summary>
	/// <returns>long value.</returns>
	/// <param name="value">value.</param>
	public static long ToLong(this int value)
	{
		// Widening conversion: every int fits in a long, so this never overflows.
		return (long)value;
	}
}
