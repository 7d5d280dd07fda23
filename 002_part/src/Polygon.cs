using System;
using System.Collections.Generic;
using System.Linq;
namespace Msf.Geometry;

/// <summary>
/// Closed ring of points: the last point joins back to the first, so a polygon with N points has N
/// edges.
/// </summary>
public class Polygon : PointList
{
    #region Constructors

    /// <summary>
    /// Creates a new instance of <see cref="Polygon"/> class with empty collection <see cref="Point"/>.
    /// </summary>
    public Polygon(): base(){}

    /// <summary>
    /// Creates instance of Polygon with number y of memory line zero. 
    /// </summary>
    /// <param name="_Count">memory line zero.</param>
    public Polygon(int _Count) : base(_Count) {}

    /// <summary>
    /// Creates new instance of <see cref="Polygon"/>
    /// </summary>
    /// <param name="_iPoint">The collection of <see cref="Point"/></param>
    public Polygon(IEnumerable<Point> _iPoint) { base.Coords(_iPoint); }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Yields one edge per point, the last one closing the ring; yields nothing when the polygon is
    /// empty.
    /// </summary>
    public IEnumerable<Segment> Edges
    {
        get
        {
            {
                for (int i = 0; i < this.Count; i++)
                {
                    yield return this.GetEdge(i);
                }
            }
        }
    }

    /// <summary>
    /// Gets the perimeter of the Polygon.
    /// </summary>
    public Double Perimeter
    {
        get
        {
            double _sum = 0d;
            for (int i = 0; i < this.Count; i++)
            {
                Point _pA = this[i];
                // Wraps the last index to 0 so the closing edge is counted; with points
                // (0,0),(3,0),(3,4) the sum is 3 + 4 + 5 = 12.
                Point _pB = this[(i < this.Count - 1) ? i + 1 : 0];
                _sum += Point.Distance(in _pA, in _pB);
            }
            return _sum;
        }
    }

    /// <summary>
    /// Gets the area of the Polygon.
    /// </summary>
    public Double Area => GeometryHelpers.PolygonArea(this);

    #endregion Properties

    #region Methods

    public Segment GetEdge(int _index)
    {
        int _Count = this.Count;
        // Only the upper bound is checked here; a negative index goes on to the indexer.
        if (_index >= _Count) throw new ArgumentOutOfRangeException("index is out of range! [Polygon > Line(int _index)]");

        // Always keeps _index, since the check above already rejected values at or past the count.
        int _a = (_index < _Count) ? _index : 0;
        // Pairs the last point with the first, so with one point the edge starts and ends at the
        // same point.
        int _b = (_a < _Count - 1) ? _a + 1 : 0;

        Point _pA = this[_a];
        Point _pB = this[_b];

        return (new Segment(_pA, _pB));
    }

    public bool ContainsXY(double _x, double _y)
    {
        return (GeometryHelpers.IsXYInPolygon(_x, _y, this));

    }

    public bool ContainsPoint(in Point _p)
    {
        return (GeometryHelpers.IsXYInPolygon(_p.X, _p.Y, this));
    }

    #endregion Methods

    #region Overridens

    public override string ToString()
    {
        return String.Format("{{Buffer With Points Count = {0}}}", this.Count);
    }

    #endregion Overridens
}
