/*
 * Represents a box as two Point3 corners, Min and Max, and gives its sizes, ranges, corners and
 * edges, plus methods that widen it in place. GetCorner builds each of the eight corners by mixing
 * the components of Min and Max by index. GetEdge joins pairs of those corner indices, and the
 * Corners and Edges enumerators simply walk these two tables. Each Include method moves a bound
 * only outward, one component at a time, so repeated calls build up a bounding box. Nothing here
 * reorders Min and Max; Normalized and both containment tests defer to BoxMath.
 */
using System;
using System.Collections.Generic;
namespace Msf.Geometry;

public partial struct Box3 {
    public readonly static Box3 Origin = new Box3(in Point3.fhj, in Point3.fhj);
    public readonly static Box3 Unit = new Box3(in Point3.fho, in Point3.fhp);
    /// <summary>
    /// Spans -100 to 100 on the first two components and only -1 to 1 on the third.
    /// </summary>
    public readonly static Box3 Large = new Box3(-100, -100, -1, 100, 100, 1);
    public const int CornerCount = 8;
    public const int EdgeCount = 12;
    /// <summary>
    /// Nothing ties Min and Max together: the constructors and the indexer store whatever they are
    /// given, so Min may exceed Max until Normalized is used.
    /// </summary>
    public Point3 Min;
    public Point3 Max;
    public double MinX {
        get {
            return Min.fhr;
        }
    }
    public double MinY {
        get {
            return Min.fhs;
        }
    }
    public double MaxX {
        get {
            return Max.fhr;
        }
    }
    public double MaxY {
        get {
            return Max.fhs;
        }
    }
    /// <summary>
    /// Lazily yields corners 0 through 7 in GetCorner's order, reading Min and Max only as the
    /// enumeration advances, so changes made between steps show up in later corners.
    /// </summary>
    public IEnumerable<Point3> Corners {
        get {
            for (int index = 0; index < 8; ++index) {
                yield return GetCorner(index);
            }
        }
    }
    public IEnumerable<Box32> Edges {
        get {
            for (int index = 0; index < 12; ++index) {
                yield return GetEdge(index);
            }
        }
    }
    public double SizeX {
        get {
            return Max.fhr - Min.fhr;
        }
    }
    public double SizeY {
        get {
            return Max.fhs - Min.fhs;
        }
    }
    public double SizeZ {
        get {
            return Max.fht - Min.fht;
        }
    }
    /// <summary>
    /// Built straight from the stored bounds, so an inverted box gives an Interval whose start
    /// exceeds its end.
    /// </summary>
    public Interval XRange {
        get {
            return new Interval(Min.fhr, Max.fhr);
        }
    }
    public Interval YRange {
        get {
            return new Interval(Min.fhs, Max.fhs);
        }
    }
    public Interval ZRange {
        get {
            return new Interval(Min.fht, Max.fht);
        }
    }
    public Box3 Normalized {
        get {
            return BoxMath.au(in this);
        }
    }
    /// <summary>
    /// Index 0 is Min and index 1 is Max; any other index throws on both get and set.
    /// </summary>
    public Point3 this[int index] {
        get {
            switch (index) {
                case 0: return Min;
                case 1: return Max;
                default: throw new ArgumentOutOfRangeException(Messages.a(37206));
            }
        }
        set {
            switch (index) {
                case 0: Min = value; break;
                case 1: Max = value; break;
                default: throw new ArgumentOutOfRangeException(Messages.a(37206));
            }
        }
    }
    /// <summary>
    /// Corners 0 to 3 use Min.fht and corners 4 to 7 use Max.fht, each group running around its
    /// face in the same order: min/min, max fhr, max/max, max fhs. For example, with Min (0,0,0)
    /// and Max (1,2,3), corner 2 is (1,2,0) and corner 7 is (0,2,3).
    /// </summary>
    public Point3 GetCorner(int index) {
        switch (index) {
            case 0: return Min;
            case 1: return new Point3(Max.fhr, Min.fhs, Min.fht);
            case 2: return new Point3(Max.fhr, Max.fhs, Min.fht);
            case 3: return new Point3(Min.fhr, Max.fhs, Min.fht);
            case 4: return new Point3(Min.fhr, Min.fhs, Max.fht);
            case 5: return new Point3(Max.fhr, Min.fhs, Max.fht);
            case 6: return Max;
            case 7: return new Point3(Min.fhr, Max.fhs, Max.fht);
            default: throw new ArgumentOutOfRangeException(Messages.a(37206));
        }
    }
    /// <summary>
    /// Edges 0 to 3 close the loop of corners 0 to 3, edges 4 to 7 close the loop of corners 4 to
    /// 7, and edges 8 to 11 join corner i to corner i+4.
    /// </summary>
    public Box32 GetEdge(int index) {
        Point3 start;
        Point3 end;
        switch (index) {
            case 0: start = this.GetCorner(0);
                end = this.GetCorner(1);
                break;
            case 1: start = this.GetCorner(1);
                end = this.GetCorner(2);
                break;
            case 2: start = this.GetCorner(2);
                end = this.GetCorner(3);
                break;
            case 3: start = this.GetCorner(3);
                end = this.GetCorner(0);
                break;
            case 4: start = this.GetCorner(4);
                end = this.GetCorner(5);
                break;
            case 5: start = this.GetCorner(5);
                end = this.GetCorner(6);
                break;
            case 6: start = this.GetCorner(6);
                end = this.GetCorner(7);
                break;
            case 7: start = this.GetCorner(7);
                end = this.GetCorner(4);
                break;
            case 8: start = this.GetCorner(0);
                end = this.GetCorner(4);
                break;
            case 9: start = this.GetCorner(1);
                end = this.GetCorner(5);
                break;
            case 10: start = this.GetCorner(2);
                end = this.GetCorner(6);
                break;
            case 11: start = this.GetCorner(3);
                end = this.GetCorner(7);
                break;
            default: throw new ArgumentOutOfRangeException(Messages.a(37206));
        }
        return new Box32(start, end);
    }
    public bool Contains(double x, double y, double z) {
        return BoxMath.dc(x, y, z, in this);
    }
    public bool ContainsPoint(in Point3 point) {
        return BoxMath.dd(in point, in this);
    }
    /// <summary>
    /// Leaves the fht bounds untouched. Because every test is a strict comparison, a NaN coordinate
    /// fails both checks and is ignored.
    /// </summary>
    public void IncludeXY(double x, double y) {
        if (x < Min.fhr) {
            Min.fhr = x;
        }
        if (x > Max.fhr) {
            Max.fhr = x;
        }
        if (y < Min.fhs) {
            Min.fhs = y;
        }
        if (y > Max.fhs) {
            Max.fhs = y;
        }
    }
    /// <summary>
    /// Each axis is widened on its own, e.g. with fhr bounds 0 to 1, Include(3, y, z) raises
    /// Max.fhr to 3 and a later Include(-2, y, z) lowers Min.fhr to -2.
    /// </summary>
    public void Include(double x, double y, double z) {
        if (x < Min.fhr) {
            Min.fhr = x;
        }
        if (x > Max.fhr) {
            Max.fhr = x;
        }
        if (y < Min.fhs) {
            Min.fhs = y;
        }
        if (y > Max.fhs) {
            Max.fhs = y;
        }
        if (z < Min.fht) {
            Min.fht = z;
        }
        if (z > Max.fht) {
            Max.fht = z;
        }
    }
    /// <summary>
    /// Reads point.fge into the fhr bounds and point.j into the fhs bounds; the fht bounds stay as
    /// they were.
    /// </summary>
    public void IncludePoint2D(in Point point) {
        if (point.fge < Min.fhr) {
            Min.fhr = point.fge;
        }
        if (point.fge > Max.fhr) {
            Max.fhr = point.fge;
        }
        if (point.j < Min.fhs) {
            Min.fhs = point.j;
        }
        if (point.j > Max.fhs) {
            Max.fhs = point.j;
        }
    }
    public void IncludePoint3D(in Point3 point) {
        if (point.fhr < Min.fhr) {
            Min.fhr = point.fhr;
        }
        if (point.fhr > Max.fhr) {
            Max.fhr = point.fhr;
        }
        if (point.fhs < Min.fhs) {
            Min.fhs = point.fhs;
        }
        if (point.fhs > Max.fhs) {
            Max.fhs = point.fhs;
        }
        if (point.fht < Min.fht) {
            Min.fht = point.fht;
        }
        if (point.fht > Max.fht) {
            Max.fht = point.fht;
        }
    }
    /// <summary>
    /// Including only Min and Max is enough, because every corner of the other box takes each of
    /// its components from one of those two points.
    /// </summary>
    public void IncludeBox(in Box3 box) {
        this.IncludePoint3D(in box.Min);
        this.IncludePoint3D(in box.Max);
    }
    /// <summary>
    /// Walks the sequence once; an empty sequence leaves the box unchanged.
    /// </summary>
    public void IncludePoints2D(IEnumerable<Point> points) {
        foreach (Point point in points) {
            this.IncludePoint2D(in point);
        }
    }
    public void IncludePoints3D(IEnumerable<Point3> points) {
        foreach (Point3 point in points) {
            this.IncludePoint3D(in point);
        }
    }
    public void IncludeX(double x) {
        if (x < Min.fhr) {
            Min.fhr = x;
        }
        if (x > Max.fhr) {
            Max.fhr = x;
        }
    }
    public void IncludeY(double y) {
        if (y < Min.fhs) {
            Min.fhs = y;
        }
        if (y > Max.fhs) {
            Max.fhs = y;
        }
    }
    public void IncludeZ(double z) {
        if (z < Min.fht) {
            Min.fht = z;
        }
        if (z > Max.fht) {
            Max.fht = z;
        }
    }
    public Box3(in Point3 min, in Point3 max) {
        Min = min;
        Max = max;
    }
    public Box3(double minX, double minY, double minZ, double maxX, double maxY, double maxZ) {
        Min.fhr = minX;
        Min.fhs = minY;
        Min.fht = minZ;
        Max.fhr = maxX;
        Max.fhs = maxY;
        Max.fht = maxZ;
    }
    /// <summary>
    /// Takes each Interval's z_ as the Min component and its aa_ as the Max component, without
    /// ordering them.
    /// </summary>
    public Box3(Interval x, Interval y, Interval z) {
        Min.fhr = x.z_;
        Min.fhs = y.z_;
        Min.fht = z.z_;
        Max.fhr = x.aa_;
        Max.fhs = y.aa_;
        Max.fht = z.aa_;
    }
    /// <summary>
    /// Splits each size evenly about the center, e.g. center (1,1,1) with sizes (4,2,6) gives Min
    /// (-1,0,-2) and Max (3,2,4).
    /// </summary>
    public Box3(in Point3 center, double sizeX, double sizeY, double sizeZ) {
        double halfX = sizeX / 2;
        double halfY = sizeY / 2;
        double halfZ = sizeZ / 2;
        Min.fhr = center.fhr - halfX;
        Min.fhs = center.fhs - halfY;
        Min.fht = center.fht - halfZ;
        Max.fhr = center.fhr + halfX;
        Max.fhs = center.fhs + halfY;
        Max.fht = center.fht + halfZ;
    }
    /// <summary>
    /// The single size applies to all three axes, so this matches the four-argument constructor
    /// called with sizeX, sizeY and sizeZ all equal to size.
    /// </summary>
    public Box3(in Point3 center, double size) {
        double half = size / 2;
        Min.fhr = center.fhr - half;
        Min.fhs = center.fhs - half;
        Min.fht = center.fht - half;
        Max.fhr = center.fhr + half;
        Max.fhs = center.fhs + half;
        Max.fht = center.fht + half;
    }
    /// <summary>
    /// Compares the two corners component by component through Point3.Equals; GetHashCode combines
    /// those same two corners.
    /// </summary>
    public bool IsEqualTo(Box3 other) {
        return Min.Equals(other.Min) && Max.Equals(other.Max);
    }
    public override int GetHashCode() {
        // The XOR makes the hash symmetric in Min and Max, so swapping the corners gives the same
        // hash, and a box whose Min equals Max hashes to zero.
        return Min.GetHashCode() ^ Max.GetHashCode();
    }
    public override string ToString() {
        return string.Format(Messages.a(37160), Min, Max);
    }
}
