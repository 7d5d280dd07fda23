using System;
using System.Linq;
using Vector3 = Msf.Geometry.Point3;
using EditModel = SampleLine;

/// <summary>
/// The rest of the comparison rows: a row's point and its distance from the picked position
/// (Scale, End as x and Start as y), and each side's histogram for the threshold dialog.
/// </summary>
internal partial class GridRow
{
    private readonly Vector3 source;

    internal GridRow(bool isSelected, in Vector3 pt3, in EditModel sampleLine)
        : this(in pt3, Math.Sqrt((pt3.X - sampleLine.End) * (pt3.X - sampleLine.End) + (pt3.Y - sampleLine.Start) * (pt3.Y - sampleLine.Start)))
    {
        IsSelected = isSelected;
    }
}

internal partial class GridData
{
    private EditModel sampleLine;

    internal EditModel GetEditedRange()
    {
        return Range;
    }

    /// <summary>
    /// The heights of one side (0 the first list, any other the second) in bins of width
    /// threshold: all rows (allRows) or only the selected ones.
    /// </summary>
    internal MultiImageModel.Histogram dgd(int inOrOut, double threshold, bool allRows)
    {
        var rows = inOrOut == 0 ? outResults : inResults;
        return new MultiImageModel.Histogram(rows.Where(r => allRows || r.IsSelected).Select(r => r.Source.Z).ToList(), threshold);
    }
}
