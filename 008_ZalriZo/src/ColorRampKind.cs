/// <summary>
/// Which colour ramp the ramp dialog edits (see ColorRampEditor's mapping from display names).
/// </summary>
internal enum ColorRampKind
{
    PointAttribute,
    DisplayColor,
    StretchedColor,
    AdjustedReflectance,
}
