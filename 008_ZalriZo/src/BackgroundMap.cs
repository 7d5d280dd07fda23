/// <summary>
/// What the main view shows behind the points: a plain black or white background, or one of the
/// tile maps (ViewSettingsCaptions names them).
/// </summary>
internal enum BackgroundMap
{
    Black,
    White,
    MapBoxStreets,
    MapBoxSatellite,
    GsiMap,
}
