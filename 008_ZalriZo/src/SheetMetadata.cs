/// <summary>
/// Holds one sheet's file name, time span, X and Y extents, centre, eleven numeric parameters, zone
/// and label, filled in by SheetLoader.
/// </summary>
internal class SheetMetadata
{
    internal string FileName { get; set; }
    /// <summary>
    /// Starts at long.MinValue so that any real timestamp raises it.
    /// </summary>
    internal long MaxTimestamp { get; set; } = long.MinValue;
    internal long MinTimestamp { get; set; }
    /// <summary>
    /// The extents start inverted, with minimums at double.MaxValue and maximums at the most
    /// negative double, so the first point updates both. double.MinValue equals -double.MaxValue,
    /// so MaxX and MaxY start at the same value. SheetLoader.Read rejects a sheet whose MinX is
    /// still at this start.
    /// </summary>
    internal double MinX { get; set; } = double.MaxValue;
    internal double MaxX { get; set; } = double.MinValue;
    internal double MinY { get; set; } = double.MaxValue;
    internal double MaxY { get; set; } = -double.MaxValue;
    internal double CenterX { get; set; }
    internal double CenterY { get; set; }
    internal double ParamA { get; set; }
    internal double ParamB { get; set; }
    internal double ParamC { get; set; }
    internal double ParamD { get; set; }
    internal double ParamE { get; set; }
    internal double ParamF { get; set; }
    internal double ParamG { get; set; }
    internal double ParamH { get; set; }
    internal double ParamI { get; set; }
    internal double ParamJ { get; set; }
    internal double ParamK { get; set; }
    internal int Zone { get; set; }
    internal string Label { get; set; } = string.Empty;
    // The names the import dialog reads: the logged time span (file-time ticks, UTC) and the X extent.
    internal long StartTimeUtc => MinTimestamp;
    internal long EndTimeUtc => MaxTimestamp;
    internal double Right => MaxX;
    internal double Left => MinX;
}
