/// <summary>
/// Placing values on a range slider that runs from 0 to 1.
/// </summary>
internal static class RangeMath
{
    /// <summary>
    /// The place of value between min and max as a fraction from 0 to 1; a value outside the range
    /// takes the nearer end.
    /// </summary>
    internal static double LimitToRange(double min, double max, double value)
    {
        if (max <= min)
            return 0;
        double f = (value - min) / (max - min);
        return f < 0 ? 0 : f > 1 ? 1 : f;
    }
}
