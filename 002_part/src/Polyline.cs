using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
namespace Msf.Geometry;

/// <summary>
/// Open path: unlike a polygon, the last point is not joined back to the first, so N points give N
/// - 1 segments.
/// </summary>
public class Polyline : PointList
{
    #region Constructors

    /// <summary>
    /// Creates an annonimous Polyline
    /// </summary>
    public Polyline() : base() { }

    /// <summary>
    /// Creates instance of <see cref="Polyline"/> with number y of memory line zero. 
    /// </summary>
    /// <param name="Count">memory line zero.</param>
    public Polyline(int Count) : base(Count) { }

    /// <summary>
    /// Creates new instance of <see cref="Polyline"/>
    /// </summary>
    /// <param name="_iPoint">The collection of points.</param>
    public Polyline(IEnumerable<Point> _iPoint) { this.Coords(_iPoint); }

    #endregion

    #region Properties

    public IEnumerable<Segment> Segments
    {
        get
        {
            {
                // Stops one short of the count; zero or one point yields no segments.
                for (int i = 0; i < this.Count - 1; i++)
                {
                    yield return GetEdge(i);
                }
            }
        }
    }

    /// <summary>
    /// Gets the length of the Open Path or Polyline. 
    /// </summary>
    public Double Length
    {
        get
        {
            double _sum = 0d;
            // Sums only consecutive pairs, so (0,0),(3,0),(3,4) gives 3 + 4 = 7, with no closing
            // leg.
            for (int i = 0; i < this.Count - 1; i++)
            {
                Point _pA = this[i];
                Point _pB = this[i + 1];
                _sum += Point.Distance(in _pA, in _pB);
            }
            return _sum;
        }
    }

    #endregion Properties

    #region Methods

    public Segment GetEdge(int _index)
    {
        // Valid indexes run from 0 to Count - 2, since each segment needs a following point; a
        // negative index is not checked here.
        if (_index >= this.Count - 1) throw new ArgumentOutOfRangeException("index is out of range! [Polyline > Line(int _index)]");

        Point _startPoint = (Point)this[_index];
        Point _endPoint = (Point)this[_index + 1];
        return (new Segment(_startPoint, _endPoint));
    }

    #endregion Methods

    #region Overrides

    public override string ToString()
    {
        return String.Format("{{Path With Points = {0}}}", this.Count);
    }

    #endregion Overrides
}
