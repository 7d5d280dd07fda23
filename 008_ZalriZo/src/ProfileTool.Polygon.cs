using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The other half of ProfileTool: the polygon's corners (chkList), whether it is finished
/// (remove), the grid-coverage window it opens with them (dialog), and the bar with its three
/// guide steps and the load, close and exit buttons. A left click adds a corner, or opens the
/// window once the polygon is finished; the window's reset starts a new polygon.
/// </summary>
partial class ProfileTool
{
    private readonly PolygonPointList chkList = new PolygonPointList();

    private bool remove;

    private bool isOpen;

    private GridReportForm dialog;

    private ToolButtonBar buttonBar;

    protected override void OnStart()
    {
        base.OnStart();
        isOpen = true;
        dialog = new GridReportForm(base.m_ctrl);
        dialog.CloseRequested += OnDialogHidden;
        dialog.ResetRequested += OnDialogReset;
        buttonBar = new ToolButtonBar(3);
        buttonBar.AddButton("loadButton", OnLoadClick);
        buttonBar.AddButton("closeButton", OnCloseClick);
        buttonBar.AddButton("exitButton", OnExitClick);
        buttonBar.ShowOn(AppState2.MainForm);
        UpdateGuide();
        base.m_ctrl.OverlayDrawing += OnOverlayDrawing;
    }

    protected override void OnEnd(bool isClose)
    {
        base.OnEnd(isClose);
        isOpen = false;
        base.m_ctrl.OverlayDrawing -= OnOverlayDrawing;
        dialog.SaveStateIfEnabled();
        dialog.Dispose();
        buttonBar.Dispose();
        base.m_ctrl.RedrawOverride();
    }

    protected override void OnCadLClick(object sender, CadMouseEventArgs e)
    {
        base.OnCadLClick(sender, e);
        if (dialog.Visible)
            return;
        if (remove)
        {
            ShowPolygonDialog();
            return;
        }
        var p = base.m_ctrl.GetMouseXyz(1e-10);
        chkList.Add(new PolygonPoint(p.X, p.Y));
        base.m_ctrl.RedrawOverride();
        UpdateGuide();
    }

    void OnLoadClick(object sender, EventArgs e)
    {
        if (dialog.Visible)
            return;
        if (LoadFromFile())
            ShowPolygonDialog();
        base.m_ctrl.RedrawOverride();
        UpdateGuide();
    }

    void OnDialogReset(object sender, EventArgs e)
    {
        chkList.Clear();
        remove = false;
        OnDialogHidden(sender, e);
        UpdateGuide();
    }

    /// <summary>
    /// The corners joined in order, closed once finished; while adding, a line runs on to the
    /// mouse.
    /// </summary>
    void OnOverlayDrawing(object sender, ViewOverlayEventArgs e)
    {
        if (chkList.Count == 0)
            return;
        var points = new PointF[chkList.Count];
        for (int i = 0; i < points.Length; i++)
            points[i] = ViewScreen.ToScreen(base.m_ctrl, chkList[i].X, chkList[i].Y);
        using (var pen = new Pen(Color.Yellow, 2f))
        {
            if (remove && points.Length >= 3)
                e.Graphics.DrawPolygon(pen, points);
            else
            {
                if (points.Length > 1)
                    e.Graphics.DrawLines(pen, points);
                System.Drawing.Point mouse = base.m_ctrl.PointToClient(Control.MousePosition);
                e.Graphics.DrawLine(pen, points[points.Length - 1], mouse);
            }
        }
    }
}
