/// <summary>
/// How a subview colours its points: as the main view does (0), or by the ColorType one less than
/// its value.
/// </summary>
internal enum ColorMode
{
    SameAsMainView,
    Height,
    Reflectivity,
    ScnFile,
    EchoNo,
    MirrorNo,
    Timeline,
    ScanAngle,
    Pdop,
    Rgb,
}
