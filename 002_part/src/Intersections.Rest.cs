namespace Msf.Geometry;

public static partial class Intersections
{
    /// <summary>True when the segment meets the ray (SegmentCrossesLine without the point).</summary>
    public static bool SegmentIntersectsLine(in Segment segment, in Bounds2D line) => SegmentCrossesLine(in segment, in line, out _);
}
