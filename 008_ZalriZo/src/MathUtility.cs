/// <summary>
/// The report's name for the geometry library's angle conversion.
/// </summary>
internal static class MathUtility
{
    internal static double DegreeToRadian(double degrees)
    {
        return MathUtil.ToRadians(degrees);
    }
}
