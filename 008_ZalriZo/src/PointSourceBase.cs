using System;

/// <summary>
/// Names the element (on a class) or the child element (on a property or enum field) that a
/// geometry file stores a value under, with the order children are written in.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
internal sealed class PropertyAttribute : Attribute
{
    /// <summary>
    /// The element name; null matches a child by its type instead of its name.
    /// </summary>
    internal readonly string guy;

    internal readonly int guz;

    internal PropertyAttribute(string name, int order)
    {
        guy = name;
        guz = order;
    }
}

/// <summary>
/// A value read from its element's text as a whole (such as a coordinate list) rather than from
/// child elements, even when it is enumerable.
/// </summary>
internal interface ComplexValue
{
    bool IsComposite { get; }
}

/// <summary>
/// An element read from a geometry file: GeometryFileReader gives it the text found between its
/// tags once its children are read.
/// </summary>
internal abstract class PointSourceBase
{
    internal string SourceText { get; private set; } = string.Empty;

    protected internal virtual void LoadFromText(string text)
    {
        SourceText = text;
    }
}

/// <summary>
/// One position of a coordinate list, in the order PointCollection gives its numbers: for
/// "longitude,latitude[,altitude]" X is the latitude and Y the longitude.
/// </summary>
internal readonly struct CoordinatePoint
{
    internal CoordinatePoint(double x, double y)
        : this(x, y, 0.0)
    {
    }

    internal CoordinatePoint(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    internal double X { get; }

    internal double Y { get; }

    internal double Z { get; }
}
