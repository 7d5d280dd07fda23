using System.Collections.Generic;

/// <summary>
/// The colour stops of one of the view's ramps, in order from the low end to the high end.
/// </summary>
internal sealed class ColorRamp
{
    private readonly List<ColorEntry> rampColors;

    internal ColorRamp(IEnumerable<ColorEntry> stops)
    {
        rampColors = new List<ColorEntry>(stops);
    }

    internal IList<ColorEntry> RampColors
    {
        get { return rampColors; }
    }

    /// <summary>
    /// The legend's name for RampColors.
    /// </summary>
    internal IList<ColorEntry> Entries
    {
        get { return rampColors; }
    }
}
