using System;
using System.Globalization;

/// <summary>
/// Number and text formatting shared by the program; files that know it under another name
/// (NumberFormat, NumericUtil, NumberHelper, MathHelper, ...) point at it with a using alias.
/// Rounding is half away from zero; written numbers use the invariant culture so data files read
/// back the same on any machine.
/// </summary>
internal static partial class TextFormatter
{
    internal static string FormatNumber(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static string FormatInteger(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static string FormatCount(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static string ToText(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static string __n216a6bbd2653609466e44d1a(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static string FormatLength(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static string FormatDateTime(DateTime value, string format)
    {
        return value.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The shortest text that reads back as the same value.
    /// </summary>
    internal static string Format(double value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Rounded to the given number of decimals and written with exactly that many.
    /// </summary>
    internal static string Format(double value, int digits)
    {
        return Round(value, digits).ToString("F" + digits, CultureInfo.InvariantCulture);
    }

    internal static string ToFixedString(double value, int digits)
    {
        return Format(value, digits);
    }

    internal static string RoundToString(double value, int digits)
    {
        return Format(value, digits);
    }

    internal static double Round(double value, int digits)
    {
        return Math.Round(value, digits, MidpointRounding.AwayFromZero);
    }

    internal static double RoundTo(double value, int digits)
    {
        return Round(value, digits);
    }

    /// <summary>
    /// True when the two values differ by no more than 1e-9.
    /// </summary>
    internal static bool NearlyEqual(double a, double b)
    {
        return Math.Abs(a - b) <= 1e-9;
    }

    /// <summary>
    /// Where value lies between low (0) and high (1); not clamped.
    /// </summary>
    internal static double NormalizedValue(double low, double high, double value)
    {
        return (value - low) / (high - low);
    }

    /// <summary>
    /// The value at the given fraction between low and high; the inverse of NormalizedValue.
    /// </summary>
    internal static double ToLowValue(double low, double high, double fraction)
    {
        return low + (high - low) * fraction;
    }
}
