/// <summary>
/// What the points are coloured by, in the order of the captions (ColorMode follows the same
/// order one step later). Scan, Echo and Mirror are the legend's names for the file, echo and
/// mirror numbers. The last four name the view a colour ramp belongs to.
/// </summary>
internal enum ColorType
{
    Height,
    Reflectivity,
    ScnFile,
    EchoNo,
    MirrorNo,
    Timeline,
    ScanAngle,
    Pdop,
    Rgb,
    Segment,
    Scan = ScnFile,
    Echo = EchoNo,
    Mirror = MirrorNo,
    Map = 100,
    CrossSection,
    Subview1,
    Subview2,
}
