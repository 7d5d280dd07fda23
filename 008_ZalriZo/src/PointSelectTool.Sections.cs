using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using EditModel = SampleLine;
using Vector3 = Msf.Geometry.Point3;

/// <summary>
/// The other half of PointSelectTool: the sections to choose from (the project's segments, as
/// trajectory cursors), the two picked (startIndex, endIndex), the points entered (chkApolyList,
/// at most 9; by clicks or from a CSV file), the comparison window they go to (dialog) and its
/// search for the points of each section near them, and the bar with its four guide steps and the
/// CSV, close and exit buttons.
/// </summary>
partial class PointSelectTool
{
    /// <summary>
    /// How near (in pixels) the mouse must be to a section's trajectory or a point to hover it.
    /// </summary>
    private const double HoverDistance = 8.0;

    private const int MaxPoints = 9;

    private readonly List<EditModel> chkApolyList = new List<EditModel>();

    private TimelineCursor[] sectionStarts = new TimelineCursor[0];

    private TimelineCursor[] sectionEnds = new TimelineCursor[0];

    private Step step;

    private int startIndex = -1;

    private int endIndex = -1;

    private int polyIndex = -1;

    private bool isHoverAvailable;

    private ValueGridForm dialog;

    private ToolButtonBar buttonBar;

    private ArrowGlyph arrow;

    protected override void OnStart()
    {
        base.OnStart();
        IList<SegmentRange> sections = AppState2.Locale.Segments.Items;
        sectionStarts = sections.Select(s => TimelineCursor.FromTime(s.StartTicks)).ToArray();
        sectionEnds = sections.Select(s => TimelineCursor.FromTime(s.EndTicks)).ToArray();
        isHoverAvailable = sectionStarts.Length > 0;
        dialog = new ValueGridForm(base.m_ctrl);
        dialog.CloseRequested2 += OnDialogHidden;
        dialog.ExtraClicked2 += OnDialogSearch;
        arrow = new ArrowGlyph();
        buttonBar = new ToolButtonBar(4);
        buttonBar.AddButton("csvButton", OnCsvClick);
        buttonBar.AddButton("closeButton", OnCloseClick);
        buttonBar.AddButton("exitButton", OnExitClick);
        buttonBar.ShowOn(AppState2.MainForm);
        UpdateGuide();
        base.m_ctrl.OverlayDrawing += OnOverlayDrawing;
    }

    protected override void OnEnd(bool isClose)
    {
        base.OnEnd(isClose);
        base.m_ctrl.OverlayDrawing -= OnOverlayDrawing;
        dialog.SaveIfEnabled();
        dialog.Dispose();
        arrow.Dispose();
        buttonBar.Dispose();
        base.m_ctrl.RedrawOverride();
    }

    /// <summary>
    /// A left click picks the hovered section (first, then second), then adds a point where it
    /// is clicked.
    /// </summary>
    protected override void OnCadLClick(object sender, CadMouseEventArgs e)
    {
        base.OnCadLClick(sender, e);
        if (dialog.Visible)
            return;
        switch (step)
        {
            case Step.Default:
                if (startIndex != -1)
                    step = Step.Start;
                break;
            case Step.Start:
                if (endIndex != -1)
                    step = Step.Poly;
                break;
            case Step.Poly:
                if (chkApolyList.Count < MaxPoints)
                {
                    var p = base.m_ctrl.GetMouseXyz(1e-10);
                    // Stored as the CSV file's columns are: the second coordinate first.
                    chkApolyList.Add(new EditModel(p.Y, p.X));
                }
                break;
        }
        base.m_ctrl.RedrawOverride();
        UpdateGuide();
    }

    void OnCsvClick(object sender, EventArgs e)
    {
        if (dialog.Visible || step != Step.Poly)
            return;
        if (LoadFromCsv())
            ShowSectionDialog();
        base.m_ctrl.RedrawOverride();
        UpdateGuide();
    }

    /// <summary>
    /// The window's search: each item gets the cloud points of the first section (left) and of the
    /// second (right) within the window's radius of it, nearest first; then its results are shown.
    /// </summary>
    void OnDialogSearch(object sender, EventArgs e)
    {
        ScanCloud cloud = AppState2.AppPaths.ModelCloud;
        long origin = AppState2.AppPaths.Samples.First.Value.Time;
        var points = new List<(Vector3 Position, float Time)>();
        if (cloud != null)
        {
            Vector3 o = cloud.Origin.Position;
            points.AddRange(cloud.Points.Select(p => (new Vector3(o.X + p.X, o.Y + p.Y, o.Z + p.Z), p.Time)));
        }
        double radius = dialog.SearchRadius;
        Vector3[] Near(int section, EditModel item) => points
            .Where(p => p.Time >= sectionStarts[section].Ticks - origin && p.Time <= sectionEnds[section].Ticks - origin
                && (p.Position.X - item.End) * (p.Position.X - item.End) + (p.Position.Y - item.Start) * (p.Position.Y - item.Start) <= radius * radius)
            .Select(p => p.Position).ToArray();
        foreach (GridData item in dialog.Items)
        {
            EditModel range = item.Range;
            Vector3[] left = Near(startIndex, range), right = Near(endIndex, range);
            item.ReloadPrimary(left, in range, left.Length);
            item.ReloadSecondary(right, in range, right.Length);
            item.SortAll();
        }
        dialog.ShowResults();
    }

    /// <summary>
    /// The section whose trajectory passes nearest the mouse, within HoverDistance pixels,
    /// leaving out the one at exclude; -1 when none is that near.
    /// </summary>
    int FindNearestIndex(int exclude)
    {
        int best = -1;
        double bestDistance = HoverDistance * HoverDistance;
        for (int i = 0; i < sectionStarts.Length; i++)
        {
            if (i == exclude)
                continue;
            foreach (LogSample sample in Samples(i))
            {
                double d = ViewScreen.MouseDistanceSquared(base.m_ctrl, sample.Kind.X, sample.Kind.Y);
                if (d <= bestDistance)
                {
                    bestDistance = d;
                    best = i;
                }
            }
        }
        return best;
    }

    /// <summary>
    /// The entered point nearest the mouse, within HoverDistance pixels; -1 when none is.
    /// </summary>
    int FindNearestPolyIndex()
    {
        int best = -1;
        double bestDistance = HoverDistance * HoverDistance;
        for (int i = 0; i < chkApolyList.Count; i++)
        {
            double d = ViewScreen.MouseDistanceSquared(base.m_ctrl, chkApolyList[i].End, chkApolyList[i].Start);
            if (d <= bestDistance)
            {
                bestDistance = d;
                best = i;
            }
        }
        return best;
    }

    /// <summary>
    /// The trajectory samples of section i, from its start to its end.
    /// </summary>
    IEnumerable<LogSample> Samples(int i)
    {
        LinkedListNode<LogSample> node = sectionStarts[i].First ?? sectionStarts[i].Last;
        LinkedListNode<LogSample> last = sectionEnds[i].Last;
        while (node != null)
        {
            yield return node.Value;
            if (node == last)
                break;
            node = node.Next;
        }
    }

    /// <summary>
    /// The hovered or picked sections along their trajectory with an arrow at their start, and
    /// the entered points.
    /// </summary>
    void OnOverlayDrawing(object sender, ViewOverlayEventArgs e)
    {
        using (var pen = new Pen(Color.Yellow, 3f))
        using (var brush = new SolidBrush(Color.Yellow))
        {
            foreach (int i in new[] { startIndex, endIndex })
            {
                if (i < 0 || i >= sectionStarts.Length)
                    continue;
                PointF[] points = Samples(i).Select(s => ViewScreen.ToScreen(base.m_ctrl, s.Kind.X, s.Kind.Y)).ToArray();
                if (points.Length > 1)
                    e.Graphics.DrawLines(pen, points);
                arrow.Fill(e.Graphics, brush, points[0], (float)(-sectionStarts[i].Measure.Radians * 180.0 / Math.PI));
            }
            for (int i = 0; i < chkApolyList.Count; i++)
            {
                PointF at = ViewScreen.ToScreen(base.m_ctrl, chkApolyList[i].End, chkApolyList[i].Start);
                float r = i == polyIndex ? 6f : 4f;
                e.Graphics.FillEllipse(brush, at.X - r, at.Y - r, 2 * r, 2 * r);
            }
        }
    }

    sealed partial class ArrowGlyph
    {
        private GraphicsPath path;

        internal void Fill(Graphics graphics, Brush brush, PointF at, float degrees)
        {
            using (GraphicsPath shape = (GraphicsPath)path.Clone())
            using (Matrix matrix = new Matrix())
            {
                matrix.Translate(at.X, at.Y);
                matrix.Rotate(degrees);
                shape.Transform(matrix);
                graphics.FillPath(brush, shape);
            }
        }
    }
}
