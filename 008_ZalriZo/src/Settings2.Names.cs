/// <summary>
/// The names other screens use for some of the settings; each reads and writes the same value as
/// the setting it names, so nothing extra is stored.
/// </summary>
internal partial class Settings2
{
    /// <summary>
    /// The mount-offset panel's fine, coarse and ultra-coarse steps are the calibration steps.
    /// </summary>
    internal double StepFine
    {
        get { return CalibStepS; }
        set { CalibStepS = value; }
    }

    internal double StepCoarse
    {
        get { return CalibStepM; }
        set { CalibStepM = value; }
    }

    internal double StepUltraCoarse
    {
        get { return CalibStepL; }
        set { CalibStepL = value; }
    }

    /// <summary>
    /// The export dialog's filters: field of view, reflectivity range, GNSS quality, echo and
    /// mirror reflection and the file division.
    /// </summary>
    internal double EncExtension
    {
        get { return ExportMaxFov; }
        set { ExportMaxFov = value; }
    }

    internal double AreaType
    {
        get { return ExportMinReflectivity; }
        set { ExportMinReflectivity = value; }
    }

    internal double TimeFormat
    {
        get { return ExportMaxReflectivity; }
        set { ExportMaxReflectivity = value; }
    }

    internal int AreaTypeIndex
    {
        get { return ExportMinGnssQuality; }
        set { ExportMinGnssQuality = value; }
    }

    internal bool CreateList
    {
        get { return ExportReflectEcho; }
        set { ExportReflectEcho = value; }
    }

    internal bool NotCreateList
    {
        get { return ExportReflectMirror; }
        set { ExportReflectMirror = value; }
    }

    internal ExportScope Scope
    {
        get { return ExportFileDivideType; }
        set { ExportFileDivideType = value; }
    }

    /// <summary>
    /// The import dialog's distance limits.
    /// </summary>
    internal double OriginX
    {
        get { return ImportMinDistance; }
        set { ImportMinDistance = value; }
    }

    internal double OriginY
    {
        get { return ImportMaxDistance; }
        set { ImportMaxDistance = value; }
    }

    /// <summary>
    /// Rotating and panning with the left and right buttons is the left/right drag setting.
    /// </summary>
    internal bool RotatePan
    {
        get { return EnableLrDrag; }
        set { EnableLrDrag = value; }
    }

    /// <summary>
    /// A new subview line gets the subview's view width.
    /// </summary>
    internal double DefaultWidth
    {
        get { return SubviewViewWidth; }
        set { SubviewViewWidth = value; }
    }
}
