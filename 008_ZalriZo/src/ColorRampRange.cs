using System;

/// <summary>
/// A colour ramp as the range dialog moves its two ends: the ramp shown beside the slider and the
/// value range the ends may take.
/// </summary>
internal sealed class ColorRampRange
{
    private readonly Func<ColorRamp> ramp;

    internal ColorRampRange(Func<ColorRamp> ramp, double min, double max)
    {
        this.ramp = ramp;
        InputRange = (min, max);
    }

    /// <summary>
    /// Read each time, so a ramp replaced in the display settings is the one shown.
    /// </summary>
    internal ColorRamp Ramp
    {
        get { return ramp(); }
    }

    /// <summary>
    /// The number of colours of the ramp.
    /// </summary>
    internal int Count
    {
        get { return Ramp.RampColors.Count; }
    }

    internal (double Min, double Max) InputRange { get; }
}

/// <summary>
/// Fixed limits of the view settings.
/// </summary>
internal sealed class ViewLimits
{
    /// <summary>
    /// The heights the height colour ramp may be spread over.
    /// </summary>
    internal (double min, double max) HeightUpper { get; } = (-9999.9, 9999.9);
}
