using System;
using System.Globalization;

/// <summary>
/// Rounding, clamping and text helpers the program calls on numbers and times.
/// </summary>
internal static class NumberExtensions
{
    /// <summary>
    /// Rounded half away from zero and written with exactly that many decimals.
    /// </summary>
    internal static string To(this double value, int digits)
    {
        return TextFormatter.Format(value, digits);
    }

    internal static double RoundTo(this double value, int digits)
    {
        return TextFormatter.Round(value, digits);
    }

    /// <summary>
    /// Below min gives min, above max gives max.
    /// </summary>
    internal static double Clamp(this double value, double min, double max)
    {
        return value < min ? min : (value > max ? max : value);
    }

    internal static float Clamp(this float value, float min, float max)
    {
        return value < min ? min : (value > max ? max : value);
    }

    internal static int Clip(this int value, int min, int max)
    {
        return value < min ? min : (value > max ? max : value);
    }

    internal static string ToFormatText(this DateTime value, string format)
    {
        return value.ToString(format, CultureInfo.InvariantCulture);
    }
}
