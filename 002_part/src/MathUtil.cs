using System;

/// <summary>
/// Tolerant comparisons and small numeric helpers shared by the geometry code and the program.
/// </summary>
public static class MathUtil
{
    /// <summary>The default tolerance of the comparisons.</summary>
    public const double Tolerance = 1e-10;

    public static bool IsZero(double value) => Math.Abs(value) <= Tolerance;
    public static bool c(double value) => IsZero(value);

    public static bool AreEqual(double a, double b) => AreEqual(a, b, Tolerance);
    public static bool AreEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;
    public static bool AreClose(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

    /// <summary>a ≤ b, or within tolerance of it.</summary>
    public static bool IsLessOrEqual(double a, double b) => a <= b + Tolerance;
    public static bool LessOrClose(double a, double b) => IsLessOrEqual(a, b);
    /// <summary>a ≥ b, or within tolerance of it.</summary>
    public static bool IsGreaterOrEqual(double a, double b) => a >= b - Tolerance;
    public static bool GreaterOrClose(double a, double b) => IsGreaterOrEqual(a, b);

    public static double Lerp(double a, double b, double t) => a + (b - a) * t;
    public static float Lerp(float a, float b, float t) => a + (b - a) * t;
    /// <summary>The t for which Lerp(a, b, t) gives value.</summary>
    public static double InverseLerp(double a, double b, double value) => (value - a) / (b - a);

    public static double Square(double x) => x * x;
    public static double ToRadians(double degrees) => degrees * Math.PI / 180.0;
    public static double Clamp(double value, double min, double max) => value < min ? min : value > max ? max : value;

    /// <summary>Rounds to 6 decimal places.</summary>
    public static double DecimalComma6(double value) => Math.Round(value, 6);

    /// <summary>Rounds to the given number of decimal places in the given style.</summary>
    public static double RoundWithSignificantFigures(double value, int digits, Msf.Geometry.FormatStyle style) => Math.Round(value, digits, MidpointRounding.AwayFromZero);
}
