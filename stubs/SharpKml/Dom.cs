// Stand-in for the SharpKml.Dom classes of the SharpKml library (a KML object model), which no
// registry here serves. Only the types and members that 003's KmlStyleResolver uses: features with
// their styles, containers with their child features, placemarks, style maps and their pairs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SharpKml.Dom
{
    public abstract class Geometry
    {
    }

    public abstract class StyleSelector
    {
        public string Id { get; set; }
    }

    public class Style : StyleSelector
    {
    }

    public enum StyleState
    {
        Normal,
        Highlight
    }

    /// <summary>One state of a style map and the URL of the style used in that state.</summary>
    public class Pair
    {
        public StyleState State { get; set; }

        public Uri StyleUrl { get; set; }
    }

    /// <summary>A style map: the pairs that choose a style for each state.</summary>
    public class StyleMapCollection : StyleSelector, IEnumerable<Pair>
    {
        private readonly List<Pair> pairs = new List<Pair>();

        public void Add(Pair pair) => pairs.Add(pair);

        public IEnumerator<Pair> GetEnumerator() => pairs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Feature
    {
        public List<StyleSelector> Styles { get; } = new List<StyleSelector>();
    }

    public class Container : Feature
    {
        public List<Feature> Features { get; } = new List<Feature>();
    }

    public class Placemark : Feature
    {
        public Geometry Geometry { get; set; }

        public Uri StyleUrl { get; set; }
    }
}
