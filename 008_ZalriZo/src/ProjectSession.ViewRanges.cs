/// <summary>
/// The ranges the view-settings panel and its range dialog keep the colour ramps in.
/// </summary>
partial class ProjectSession
{
    private static readonly ViewLimits viewLimits = new ViewLimits();

    private ColorRampRange heightRangeTracker;

    private ColorRampRange reflectivityRangeTracker;

    internal ViewLimits Constants
    {
        get { return viewLimits; }
    }

    /// <summary>
    /// The height ramp (rainbow) over the height limits; one object, so the dialog can tell it by
    /// reference.
    /// </summary>
    internal ColorRampRange HeightRangeTracker
    {
        get
        {
            return heightRangeTracker ?? (heightRangeTracker = new ColorRampRange(
                () => DisplaySettings.Subview1Options, Constants.HeightUpper.min, Constants.HeightUpper.max));
        }
    }

    /// <summary>
    /// The reflectance ramp over reflectivity 0 to 100.
    /// </summary>
    internal ColorRampRange ReflectivityRangeTracker
    {
        get
        {
            return reflectivityRangeTracker ?? (reflectivityRangeTracker = new ColorRampRange(
                () => DisplaySettings.Subview2Options, 0, 100));
        }
    }
}
