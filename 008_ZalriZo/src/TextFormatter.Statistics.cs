/// <summary>
/// The statistics windows' name for Format(value, digits).
/// </summary>
internal static partial class TextFormatter
{
    internal static string __n31f3e944208936b5ff53cfaf(double value, int digits)
    {
        return Format(value, digits);
    }
}
