using System.Collections.Generic;

/// <summary>
/// A corner of the area outline the grid-coverage window works on, with X and Y under the names
/// that window reads them by.
/// </summary>
internal readonly struct PolygonPoint
{
    internal PolygonPoint(double x, double y)
    {
        X = x;
        Y = y;
    }

    internal double X { get; }

    internal double Y { get; }

    internal double __n54f6c2c8befae0d0c8ac7725 => X;

    internal double __nc1f2b4b3c8d9f1c2cb5cc969 => Y;

    /// <summary>
    /// True when both corners are at the same place.
    /// </summary>
    internal static bool __nbd7333b06d436e7cae2560e0(ref PolygonPoint a, ref PolygonPoint b)
    {
        return a.X == b.X && a.Y == b.Y;
    }
}

/// <summary>
/// The outline's corners in order, with its first and last corner under the window's names.
/// </summary>
internal sealed class PolygonPointList : List<PolygonPoint>
{
    internal PolygonPoint __n42dc869db5c3559c5d8cc69d => this[0];

    internal PolygonPoint __n216a6bbd2653609466e44d1a => this[Count - 1];
}
