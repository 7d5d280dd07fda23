using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Reads a KML geometry file with System.Xml into GeometryNode elements: the kml root, documents
/// and folders, placemarks, polygons with their outer ring, and coordinate lists. A child element
/// goes to its parent's property of that name (PropertyCache), else to a nameless property of its
/// type, else into a document's or folder's Children; other elements are skipped.
/// </summary>
internal sealed class GeometryFileReader
{
    private static readonly Dictionary<string, Type> elementTypes = new Dictionary<string, Type>(StringComparer.Ordinal)
    {
        { "kml", typeof(GeometryDocument) },
        { "Document", typeof(GeometryCollection) },
        { "Folder", typeof(GeometryCollection) },
        { "Placemark", typeof(GeometryFeature) },
        { "Polygon", typeof(Geometry) },
        { "outerBoundaryIs", typeof(GeometryBoundary) },
        { "LinearRing", typeof(GeometryRing) },
        { "coordinates", typeof(PointCollection) },
    };

    private GeometryFileReader(PointSourceBase content)
    {
        Content = content;
    }

    /// <summary>
    /// The file's root element; null when the root is no known element.
    /// </summary>
    internal PointSourceBase Content { get; }

    internal static GeometryFileReader Read(Stream stream)
    {
        var settings = new XmlReaderSettings { IgnoreComments = true, IgnoreProcessingInstructions = true, DtdProcessing = DtdProcessing.Ignore };
        using (XmlReader reader = XmlReader.Create(stream, settings))
        {
            reader.MoveToContent();
            Type type;
            if (!elementTypes.TryGetValue(reader.LocalName, out type))
            {
                return new GeometryFileReader(null);
            }
            return new GeometryFileReader(ReadElement(reader, type));
        }
    }

    /// <summary>
    /// Reads the element the reader is on, children first, and leaves the reader after its end.
    /// </summary>
    private static PointSourceBase ReadElement(XmlReader reader, Type type)
    {
        var element = (PointSourceBase)Activator.CreateInstance(type, true);
        var text = new StringBuilder();
        if (reader.IsEmptyElement)
        {
            reader.Read();
            element.LoadFromText(string.Empty);
            return element;
        }
        PropertyCache cache = PropertyCache.GetCached(type);
        reader.Read();
        while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    ReadChild(reader, element, cache);
                    break;
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    text.Append(reader.Value);
                    reader.Read();
                    break;
                default:
                    reader.Read();
                    break;
            }
        }
        reader.Read();
        element.LoadFromText(text.ToString());
        return element;
    }

    private static void ReadChild(XmlReader reader, PointSourceBase parent, PropertyCache cache)
    {
        PropertyCache.PropertyAccessor accessor = cache.FindProperty(new QualifiedName(reader));
        Type type;
        bool known = elementTypes.TryGetValue(reader.LocalName, out type);
        if (accessor != null && !accessor.IsCollection)
        {
            Type propertyType = accessor.Property.PropertyType;
            if (typeof(PointSourceBase).IsAssignableFrom(propertyType))
            {
                accessor.Setter(parent, ReadElement(reader, known && propertyType.IsAssignableFrom(type) ? type : propertyType));
                return;
            }
            object value;
            if (StringConverter.TryParseValue(propertyType, reader.ReadElementContentAsString(), out value) && value != null)
            {
                accessor.Setter(parent, value);
            }
            return;
        }
        if (!known)
        {
            reader.Skip();
            return;
        }
        PointSourceBase child = ReadElement(reader, type);
        foreach (PropertyCache.PropertyAccessor candidate in cache.Properties)
        {
            if (candidate.Key.LocalName.Length == 0 && !candidate.IsCollection && candidate.Property.PropertyType.IsAssignableFrom(type))
            {
                candidate.Setter(parent, child);
                return;
            }
        }
        if (parent is GeometryCollection collection && child is GeometryNode node)
        {
            collection.Children.Add(node);
        }
    }
}
