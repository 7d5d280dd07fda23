/*
 * Converts between 100-nanosecond file-time ticks, milliseconds, week-plus-millisecond pairs and
 * Unix seconds, and formats file times as UTC dates. Dates are formatted with either the UI
 * culture's short date pattern or resource-supplied patterns. The conversions scale through
 * MillisecondsToTicks or TicksToMilliseconds, where one millisecond is 10,000 ticks.
 */
using System;
using System.Threading;

internal static class FileTimeHelper
{
	private const long GpsEpochDays = 138431L;

	private const long MillisecondsPerDay = 86400000L;

	internal static string FormatDate(DateTime date)
	{
		return date.ToString(Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, Thread.CurrentThread.CurrentUICulture);
	}

	internal static string FormatFileTime(long fileTime)
	{
		return FormatDate(DateTime.FromFileTimeUtc(fileTime));
	}

	internal static string FormatDateTimeCustom(DateTime date)
	{
		return date.ToString(ResourceStrings.Get(50568));
	}

	internal static string FormatFileTimeCustom(long fileTime)
	{
		return FormatDateTimeCustom(DateTime.FromFileTimeUtc(fileTime));
	}

	internal static string FormatFileTimeDetailed(long fileTime)
	{
		return DateTime.FromFileTimeUtc(fileTime).ToString(ResourceStrings.Get(50561));
	}

	/// <summary>
	/// Turns the week into days, adds the fixed epoch offset in days, then scales to milliseconds
	/// and ticks. For example, week 1 with 0 ms gives 138,438 days × 86,400,000 ms × 10,000 ticks.
	/// The week term is widened to long first, so even the largest ushort week cannot overflow.
	/// </summary>
	internal static long FromFileTimeParts(ushort week, uint milliseconds)
	{
		return MillisecondsToTicks((week * 7L + GpsEpochDays) * MillisecondsPerDay + milliseconds);
	}

	internal static double FileTimeToSeconds(long fileTime)
	{
		return (TicksToMilliseconds(fileTime) - 11960438400000.0) / 1000.0 + 18.0;
	}

	internal static long UnixToFileTime(uint unixSeconds, int offsetSeconds)
	{
		// The signed offset is added in seconds before scaling, so a negative offset moves the
		// result earlier.
		return MillisecondsToTicks((11644473600L + unixSeconds + offsetSeconds) * 1000);
	}

	internal static long MillisecondsToTicks(long milliseconds)
	{
		return milliseconds * 10000;
	}

	internal static double MillisecondsToTicksDouble(double milliseconds)
	{
		return milliseconds * 10000.0;
	}

	internal static double TicksToMilliseconds(double ticks)
	{
		return ticks / 10000.0;
	}

	internal static TimeZoneInfo FindTimeZoneOrUtc(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			return TimeZoneInfo.Utc;
		}
		// An unknown non-empty id makes this call throw rather than return null, so that case
		// falls back to UTC as well.
		TimeZoneInfo timeZoneInfo;
		try
		{
			timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(id);
		}
		catch (TimeZoneNotFoundException)
		{
			return TimeZoneInfo.Utc;
		}
		if (timeZoneInfo == null)
		{
			return TimeZoneInfo.Utc;
		}
		return timeZoneInfo;
	}
}
