/*
 * Gives the time left until timeStr, measured against UTC plus nine hours.
 */
using System;

public static class TimeSpanTool
{
	public static TimeSpan Compute( string timeStr )
	{
		DateTime endTime = DateTime.Parse(timeStr);
		DateTime now = DateTime.UtcNow.AddHours(9);
		TimeSpan timeSpan = endTime - now;
		return timeSpan;
	}
}
