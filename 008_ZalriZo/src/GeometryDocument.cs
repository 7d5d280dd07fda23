using System.Collections.Generic;

/// <summary>
/// An element of a KML geometry file (see GeometryFileReader).
/// </summary>
internal abstract class GeometryNode : PointSourceBase
{
}

/// <summary>
/// The file's root element (kml); Root is its feature: a document, folder or placemark.
/// </summary>
internal sealed class GeometryDocument : GeometryNode
{
    [Property(null, 0)]
    internal GeometryNode Root { get; set; }
}

/// <summary>
/// A document or folder: the features it holds, in file order.
/// </summary>
internal sealed class GeometryCollection : GeometryNode
{
    internal List<GeometryNode> Children { get; } = new List<GeometryNode>();
}

/// <summary>
/// A placemark; Shape is its geometry (a Geometry when it is a polygon).
/// </summary>
internal sealed class GeometryFeature : GeometryNode
{
    [Property(null, 0)]
    internal GeometryNode Shape { get; set; }
}

/// <summary>
/// A polygon; Boundary is its outer boundary.
/// </summary>
internal sealed class Geometry : GeometryNode
{
    [Property("outerBoundaryIs", 0)]
    internal GeometryBoundary Boundary { get; set; }
}

/// <summary>
/// A polygon boundary, holding its ring.
/// </summary>
internal sealed class GeometryBoundary : GeometryNode
{
    [Property("LinearRing", 0)]
    internal GeometryRing Ring { get; set; }
}

/// <summary>
/// A closed ring of coordinates.
/// </summary>
internal sealed class GeometryRing : GeometryNode
{
    [Property("coordinates", 0)]
    internal PointCollection Points { get; set; }
}
