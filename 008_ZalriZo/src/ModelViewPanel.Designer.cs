using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The section window's constructor, controls and camera: a GL view of the model (or of the
/// shared scan) limited to the chunks it was opened on, a toolbar turning the view, and the subview
/// width and section position boxes.
/// </summary>
internal partial class ModelViewPanel
{
    private IRedrawable glControl_View;
    private DecimalEdit decimalEdit_ViewWidth;
    private DecimalEdit decimalEdit_SectionPosition;
    private CheckBox checkBox_Subview;
    private readonly SectionCamera camera = new SectionCamera();
    private readonly BlockStats stats;
    private readonly ChunkIndexTable? chunks;
    private ChunkCache chunkCache;
    private ChunkSet modelChunks;
    private ChunkSet sharedChunks;

    /// <summary>
    /// chunks selects the chunks the window shows (null: all of them); stats counts them.
    /// </summary>
    internal ModelViewPanel(in BlockStats stats, ChunkIndexTable? chunks)
    {
        this.stats = stats;
        this.chunks = chunks;
        InitializeComponent();
        decimalEdit_ViewWidth.Value = AppState2.Session.SubviewViewWidth;
        decimalEdit_SectionPosition.Value = sectionPosition;
        toolStripStatusLabel_ViewSize.Text = TextFormatter.FormatCount((int)stats.PointCount);
        c1Command_SharedModel.Enabled = AppState2.Locale.SharedCloud != null;
        redrawOnChange = true;
        AppState2.Notified += HandleAppNotified;
        AppState2.Config.Session.OverlayDrawing += HandleSessionPaintOverlay;
    }

    /// <summary>
    /// Before each drawing pass the view gets the chunk cache of the cloud chosen, limited to the
    /// window's chunks.
    /// </summary>
    private void glControl_View_DrawStart(object sender, EventArgs e)
    {
        EnsureChunkCache();
        chunkCache.ActiveChunkIndex = chunks;
        glControl_View.Worker = chunkCache;
    }

    /// <summary>
    /// Marks on the main view where this window looks: its name at its view's centre.
    /// </summary>
    private void HandleSessionPaintOverlay(object sender, ViewOverlayEventArgs e)
    {
        MsfView.Camera main = e.Viewport.Camera;
        MsfView.Camera own = glControl_View.Camera;
        float x = (float)((own.Center.X - main.Center.X) * main.Scale + e.Viewport.Width / 2.0);
        float y = (float)(e.Viewport.Height / 2.0 - (own.Center.Y - main.Center.Y) * main.Scale);
        using (SolidBrush brush = new SolidBrush(AppState2.Locale.Display.CursorMark))
        {
            e.Graphics.DrawString(documentName, SystemFonts.DefaultFont, brush, x, y);
        }
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
        c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
        c1Command1 = new C1.Win.C1Command.C1Command();
        c1Command2 = new C1.Win.C1Command.C1Command();
        c1Command3 = new C1.Win.C1Command.C1Command();
        c1Command4 = new C1.Win.C1Command.C1Command();
        c1Command_SharedModel = new C1.Win.C1Command.C1Command();
        c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
        c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
        c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
        c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
        c1CommandLink_SharedModel = new C1.Win.C1Command.C1CommandLink();
        flowLayoutPanel_Toolbar = new FlowLayoutPanel();
        flowLayoutPanel_Subview = new FlowLayoutPanel();
        checkBox_Subview = new CheckBox();
        label_ViewWidth = new Label();
        decimalEdit_ViewWidth = new DecimalEdit();
        label_SectionPosition = new Label();
        decimalEdit_SectionPosition = new DecimalEdit();
        panel_View = new Panel();
        glControl_View = new IRedrawable();
        statusStrip1 = new StatusStrip();
        toolStripStatusLabel_MouseTime = new ToolStripStatusLabel();
        toolStripStatusLabel_MouseInfo = new ToolStripStatusLabel();
        toolStripStatusLabel_ViewTime = new ToolStripStatusLabel();
        toolStripStatusLabel_ViewSize = new ToolStripStatusLabel();
        toolStripStatusLabel_ViewInfo = new ToolStripStatusLabel();
        timer_Redraw = new Timer(components);
        SuspendLayout();

        c1CommandHolder1.Owner = this;
        c1CommandHolder1.Commands.Add(c1Command1);
        c1CommandHolder1.Commands.Add(c1Command2);
        c1CommandHolder1.Commands.Add(c1Command3);
        c1CommandHolder1.Commands.Add(c1Command4);
        c1CommandHolder1.Commands.Add(c1Command_SharedModel);
        c1Command1.Name = "c1Command_RotateLeft";
        c1Command1.Text = "Rotate left";
        c1Command1.Click += c1Command_RotateLeft_Click;
        c1Command2.Name = "c1Command_RotateRight";
        c1Command2.Text = "Rotate right";
        c1Command2.Click += c1Command_RotateRight_Click;
        c1Command3.Name = "c1Command_RotateUp";
        c1Command3.Text = "Rotate up";
        c1Command3.Click += c1Command_RotateUp_Click;
        c1Command4.Name = "c1Command_RotateDown";
        c1Command4.Text = "Rotate down";
        c1Command4.Click += c1Command_RotateDown_Click;
        c1Command_SharedModel.Name = "c1Command_SharedModel";
        c1Command_SharedModel.Text = "Shared model";
        c1Command_SharedModel.Click += c1Command_SharedModel_Click;
        c1CommandLink1.Command = c1Command1;
        c1CommandLink2.Command = c1Command2;
        c1CommandLink3.Command = c1Command3;
        c1CommandLink4.Command = c1Command4;
        c1CommandLink_SharedModel.Command = c1Command_SharedModel;
        c1ToolBar1.CommandHolder = c1CommandHolder1;
        c1ToolBar1.CommandLinks.AddRange(new[] { c1CommandLink1, c1CommandLink2, c1CommandLink3, c1CommandLink4, c1CommandLink_SharedModel });
        c1ToolBar1.AutoSize = true;

        checkBox_Subview.AutoSize = true;
        checkBox_Subview.Text = "Subview";
        checkBox_Subview.CheckedChanged += checkBox_Subview_CheckedChanged;
        label_ViewWidth.AutoSize = true;
        label_ViewWidth.Text = "Width";
        decimalEdit_ViewWidth.Width = 80;
        decimalEdit_ViewWidth.MinValue = 0.0;
        decimalEdit_ViewWidth.Enabled = false;
        decimalEdit_ViewWidth.ValueChanged += decimalEdit_ValueChanged;
        label_SectionPosition.AutoSize = true;
        label_SectionPosition.Text = "Position";
        decimalEdit_SectionPosition.Width = 80;
        decimalEdit_SectionPosition.Enabled = false;
        decimalEdit_SectionPosition.ValueChanged += decimalEdit_ValueChanged;
        flowLayoutPanel_Subview.AutoSize = true;
        flowLayoutPanel_Subview.Controls.AddRange(new Control[] { checkBox_Subview, label_ViewWidth, decimalEdit_ViewWidth, label_SectionPosition, decimalEdit_SectionPosition });

        flowLayoutPanel_Toolbar.Dock = DockStyle.Top;
        flowLayoutPanel_Toolbar.AutoSize = true;
        flowLayoutPanel_Toolbar.Controls.Add(c1ToolBar1);
        flowLayoutPanel_Toolbar.Controls.Add(flowLayoutPanel_Subview);

        glControl_View.Dock = DockStyle.Fill;
        glControl_View.OverlayDrawing += glControl_View_PaintOverlay;
        glControl_View.DrawStart += glControl_View_DrawStart;
        glControl_View.Paint += glControl_View_Paint;
        panel_View.Dock = DockStyle.Fill;
        panel_View.Controls.Add(glControl_View);

        toolStripStatusLabel_ViewSize.TextChanged += toolStripStatusLabel_ViewSize_TextChanged;
        statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel_MouseTime, toolStripStatusLabel_MouseInfo, toolStripStatusLabel_ViewTime, toolStripStatusLabel_ViewSize, toolStripStatusLabel_ViewInfo });

        timer_Redraw.Interval = 200;
        timer_Redraw.Tick += timer_Redraw_Tick;

        ClientSize = new Size(640, 480);
        Controls.Add(panel_View);
        Controls.Add(flowLayoutPanel_Toolbar);
        Controls.Add(statusStrip1);
        Name = "ModelViewPanel";
        StartPosition = FormStartPosition.Manual;
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Which way the section window looks: a heading and a tilt, turned 15 degrees at a time.
    /// </summary>
    private sealed class SectionCamera
    {
        private const double Step = 15.0;

        internal double Heading { get; private set; }

        internal double Tilt { get; private set; }

        internal void RotateLeft()
        {
            Heading = (Heading + 360.0 - Step) % 360.0;
        }

        internal void RotateRight()
        {
            Heading = (Heading + Step) % 360.0;
        }

        internal void RotateUp()
        {
            Tilt = Math.Min(90.0, Tilt + Step);
        }

        internal void RotateDown()
        {
            Tilt = Math.Max(-90.0, Tilt - Step);
        }
    }
}
