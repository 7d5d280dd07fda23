/*
 * Holds one sample's values as settable properties: a timestamp, a value range with its
 * statistics, kind, quality and category bytes, and start and end bounds of the aliased
 * Msf.Geometry.Interval type.
 */
using RangeBound = Msf.Geometry.Interval;

internal class SampleRecord
{
    internal long Timestamp { get; set; }
    internal double Minimum { get; set; }
    internal double Maximum { get; set; }
    internal byte Kind { get; set; }
    internal float Scale { get; set; }
    internal byte Quality { get; set; }
    internal bool IsValid { get; set; }
    internal double Mean { get; set; }
    internal double Deviation { get; set; }
    internal double Variance { get; set; }
    internal RangeBound StartRange { get; set; }
    internal RangeBound EndRange { get; set; }
    internal float Weight { get; set; }
    internal byte Category { get; set; }
}
