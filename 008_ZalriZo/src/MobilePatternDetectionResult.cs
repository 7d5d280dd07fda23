/*
 * GridRow wraps one 3D point with a scale, a selection flag and three coordinate strings. GridData
 * keeps two row lists chosen by inOrOut: 0 picks outResults and any other value picks inResults.
 * ReloadPrimary or ReloadSecondary refills a list, SortAll orders both lists by scale, and
 * BindToGrid shows one list in a C1FlexGrid. SelectByRange sets each row's flag from its Z value,
 * and GetFilteredRows and GetAverageValue read those flags.
 */
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using Vector3 = Msf.Geometry.Point3;
using EditModel = SampleLine;
using Math1 = TextFormatter;
using ValueRange = MultiImageModel.BrightnessMprStretch;

internal partial class GridRow
{
    private bool isShow;

    private readonly string firstStr, secondStr, thirdStr;
    private readonly double scale;

    /// <summary>
    /// Rows start selected, and the three strings are made once here, so they never change
    /// afterwards.
    /// </summary>
    internal GridRow(in Vector3 pt3, double scale)
    {
        isShow = true;

        source = pt3;

        this.scale = scale;

        firstStr = Math1.RoundToString(pt3.X, 3);
        secondStr = Math1.RoundToString(pt3.Y, 3);
        thirdStr = Math1.RoundToString(pt3.Z, 3);
    }

    public bool IsSelected
    {
        get { return isShow; }
        set { isShow = value; }
    }

    public string FormattedFirst { get { return firstStr; } }

    public string FormattedSecond { get { return secondStr; } }

    public string FormattedThird { get { return thirdStr; } }

    internal Vector3 Source { get { return source; } }

    internal double Scale { get { return scale; } }
}

internal partial class GridData
{
    private readonly List<GridRow> outResults;
    private readonly List<GridRow> inResults;

    private string camFilePathStr;

    internal GridData(string camFilePathStr, in EditModel sampleLine)
    {
        outResults = new List<GridRow>();
        inResults = new List<GridRow>();

        Label = camFilePathStr;

        Range = sampleLine;
    }

    internal string Label
    {
        get { return camFilePathStr; }
        set { camFilePathStr = value; }
    }

    internal EditModel Range
    {
        get { return sampleLine; }
        set { sampleLine = value; }
    }

    internal IEnumerable<GridRow> GetFilteredRows(int inOrOut)
    {
        // The filter is lazy, so a SelectByRange call made before enumeration changes what it
        // yields.
        return inOrOut == 0 ?
            outResults.Where(c => c.IsSelected) :
            inResults.Where(c => c.IsSelected);
    }

    internal void ReloadPrimary(Vector3[] results, in EditModel sampleLine, int resultsLen)
    {
        // The list is cleared first and then gets the first resultsLen points; a resultsLen larger
        // than results.Length throws partway through.
        outResults.Clear();

        for (int i = 0; i < resultsLen; i++)
        {
            outResults.Add(new GridRow(true, results[i], sampleLine));
        }
    }

    internal void ReloadSecondary(Vector3[] results, in EditModel sampleLine, int resultsLen)
    {
        inResults.Clear();

        for (int i = 0; i < resultsLen; i++)
        {
            inResults.Add(new GridRow(true, results[i], sampleLine));
        }
    }

    internal void SortAll()
    {
        outResults.Sort((p, l) => p.Scale.CompareTo(l.Scale));
        inResults.Sort((p, l) => p.Scale.CompareTo(l.Scale));
    }

    internal void BindToGrid(C1FlexGrid grid, int inOrOut)
    {
        // Clearing first makes rebinding the same list a real change, so the grid rebuilds its
        // rows.
        grid.DataSource = null;
        grid.DataSource = inOrOut == 0 ? outResults : inResults;
    }

    internal double GetAverageValue(int inOrOut, out int count, bool filterOnly)
    {
        List<GridRow> tmpList = inOrOut == 0 ? outResults : inResults;

        count = 0;
        double sum = 0;

        foreach (GridRow entry in tmpList)
        {
            // A row is skipped only when it is unselected and filterOnly is false; with filterOnly
            // true every row counts.
            if (!entry.IsSelected && !filterOnly)
                continue;

            count++;
            sum += Math1.Round(entry.Source.Z, 3);
        }

        // When no rows are counted the result is 0, not a division by zero.
        return count == 0 ? 0 : sum / count;
    }

    internal void SelectByRange(int inOrOut, ValueRange range)
    {
        List<GridRow> tmpList = inOrOut == 0 ? outResults : inResults;

        foreach (GridRow entry in tmpList)
        {
            // The range is widened by 1e-10: with Min 1 and Max 2, a Z of 2 is selected since 2 <
            // 2 + 1e-10, and a Z of 2.001 is not.
            entry.IsSelected = entry.Source.Z >= range.Min - 1e-10 && entry.Source.Z < range.Max + 1e-10;
        }
    }
}
