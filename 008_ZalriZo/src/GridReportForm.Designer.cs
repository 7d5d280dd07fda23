using System;
using System.Drawing;
using System.Windows.Forms;
using EditModel = PolygonPoint;

/// <summary>
/// The grid-coverage window's controls and its computation: the outline's box, widened by the
/// margin, is cut into cells of the chosen size; each cell counts the cloud's points that lie
/// inside the outline, and cells whose centre is inside are flagged. ClassifyCells then finds the
/// valid and the marked (under-threshold) cells.
/// </summary>
internal partial class GridReportForm
{
    private readonly IRedrawable fal;
    private PolygonPointList fan;
    private CellSizeBox fbb;
    private CountBox fay;

    private void fbz()
    {
        this.components = new System.ComponentModel.Container();
        this.themeController = new C1.Win.C1Themes.C1ThemeController();
        this.label1 = new Label();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.label5 = new Label();
        this.label6 = new Label();
        this.label7 = new Label();
        this.label8 = new Label();
        this.label9 = new Label();
        this.label10 = new Label();
        this.label11 = new Label();
        this.fbb = new CellSizeBox();
        this.fay = new CountBox();
        this.button1 = new C1.Win.C1Input.C1Button();
        this.button2 = new C1.Win.C1Input.C1Button();
        this.button3 = new C1.Win.C1Input.C1Button();
        this.button4 = new C1.Win.C1Input.C1Button();
        this.resultsPanel = new Panel();
        this.resultsPanel.SuspendLayout();
        this.SuspendLayout();
        // settings: cell size (label1, unit label2) and point threshold (label3, unit label4)
        this.label1.Location = new Point(12, 15);
        this.label1.Name = "label1";
        this.label1.Size = new Size(100, 20);
        this.fbb.DecimalPlaces = 2;
        this.fbb.Minimum = 0.01;
        this.fbb.Maximum = 100.0;
        this.fbb.Location = new Point(118, 12);
        this.fbb.Name = "fbb";
        this.fbb.Size = new Size(80, 21);
        this.label2.Location = new Point(204, 15);
        this.label2.Name = "label2";
        this.label2.Size = new Size(40, 20);
        this.label3.Location = new Point(12, 42);
        this.label3.Name = "label3";
        this.label3.Size = new Size(100, 20);
        this.fay.DecimalPlaces = 0;
        this.fay.Minimum = 1;
        this.fay.Maximum = 65535;
        this.fay.Location = new Point(118, 39);
        this.fay.Name = "fay";
        this.fay.Size = new Size(80, 21);
        this.label4.Location = new Point(204, 42);
        this.label4.Name = "label4";
        this.label4.Size = new Size(40, 20);
        this.button1.Location = new Point(12, 70);
        this.button1.Name = "button1";
        this.button1.Size = new Size(110, 28);
        this.button1.Text = "button1";
        this.button1.Click += new EventHandler(this.OnCompute);
        this.button2.Location = new Point(134, 70);
        this.button2.Name = "button2";
        this.button2.Size = new Size(110, 28);
        this.button2.Text = "button2";
        this.button2.Click += new EventHandler(this.OnReset);
        // results: valid cells (label5/label8), marked cells (label6/label9), ratio (label7/label10, unit label11)
        this.label5.Location = new Point(0, 3);
        this.label5.Name = "label5";
        this.label5.Size = new Size(100, 20);
        this.label8.Location = new Point(106, 3);
        this.label8.Name = "label8";
        this.label8.Size = new Size(80, 20);
        this.label6.Location = new Point(0, 27);
        this.label6.Name = "label6";
        this.label6.Size = new Size(100, 20);
        this.label9.Location = new Point(106, 27);
        this.label9.Name = "label9";
        this.label9.Size = new Size(80, 20);
        this.label7.Location = new Point(0, 51);
        this.label7.Name = "label7";
        this.label7.Size = new Size(100, 20);
        this.label10.Location = new Point(106, 51);
        this.label10.Name = "label10";
        this.label10.Size = new Size(80, 20);
        this.label11.Location = new Point(192, 51);
        this.label11.Name = "label11";
        this.label11.Size = new Size(40, 20);
        this.button3.Location = new Point(0, 78);
        this.button3.Name = "button3";
        this.button3.Size = new Size(110, 28);
        this.button3.Text = "button3";
        this.button3.Click += new EventHandler(this.OnSaveSummary);
        this.button4.Location = new Point(122, 78);
        this.button4.Name = "button4";
        this.button4.Size = new Size(110, 28);
        this.button4.Text = "button4";
        this.button4.Click += new EventHandler(this.OnExportDrawing);
        this.resultsPanel.Controls.Add(this.label5);
        this.resultsPanel.Controls.Add(this.label6);
        this.resultsPanel.Controls.Add(this.label7);
        this.resultsPanel.Controls.Add(this.label8);
        this.resultsPanel.Controls.Add(this.label9);
        this.resultsPanel.Controls.Add(this.label10);
        this.resultsPanel.Controls.Add(this.label11);
        this.resultsPanel.Controls.Add(this.button3);
        this.resultsPanel.Controls.Add(this.button4);
        this.resultsPanel.Enabled = false;
        this.resultsPanel.Location = new Point(12, 110);
        this.resultsPanel.Name = "resultsPanel";
        this.resultsPanel.Size = new Size(232, 110);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(256, 232);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.fbb);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.fay);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.resultsPanel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "GridReportForm";
        this.ShowInTaskbar = false;
        this.resultsPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private void OnCompute(object sender, EventArgs e)
    {
        // With no outline (fewer than three corners) there is no area to grid.
        if (this.fan == null || this.fan.Count < 3)
        {
            return;
        }
        AppState2.AppConfig.SetValue(ResourceStrings.fzy(54675), this.fbb.__naa52cd823b66ae2f51565341);
        AppState2.AppConfig.SetValue(ResourceStrings.fzy(54642), this.fay.__nbd7333b06d436e7cae2560e0);
        this.model = BuildModel(this.fan, this.fbb.__naa52cd823b66ae2f51565341, this.fay.__nbd7333b06d436e7cae2560e0, 1);
        this.ClassifyCells();
        this.label8.Text = TextFormatter.__n216a6bbd2653609466e44d1a(this.model.ValidCount);
        this.label9.Text = TextFormatter.__n216a6bbd2653609466e44d1a(this.model.MarkedCount);
        double ratio = (double) this.model.MarkedCount / (double) this.model.ValidCount * 100.0;
        this.label10.Text = TextFormatter.__n31f3e944208936b5ff53cfaf(ratio, 2);
        this.resultsPanel.Enabled = true;
        this.fal.RedrawOverride();
    }

    private static GridModel BuildModel(PolygonPointList outline, double cellSize, int threshold, int margin)
    {
        double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
        foreach (PolygonPoint p in outline)
        {
            minX = Math.Min(minX, p.X);
            minY = Math.Min(minY, p.Y);
            maxX = Math.Max(maxX, p.X);
            maxY = Math.Max(maxY, p.Y);
        }
        GridModel grid = new GridModel
        {
            CellSize = cellSize,
            Threshold = threshold,
            Margin = margin,
            Origin = new EditModel(minX - margin * cellSize, minY - margin * cellSize),
            Columns = (int)Math.Ceiling((maxX - minX) / cellSize) + 2 * margin,
            Rows = (int)Math.Ceiling((maxY - minY) / cellSize) + 2 * margin,
        };
        int[] counts = new int[grid.Columns * grid.Rows];
        ScanCloud cloud = AppState2.AppPaths.ModelCloud;
        if (cloud != null)
        {
            Msf.Geometry.Point3 origin = cloud.Origin.Position;
            foreach (ChunkPoint point in cloud.Points)
            {
                double x = origin.X + point.X;
                double y = origin.Y + point.Y;
                int column = (int)Math.Floor((x - grid.Origin.X) / cellSize);
                int row = (int)Math.Floor((y - grid.Origin.Y) / cellSize);
                if (column >= 0 && column < grid.Columns && row >= 0 && row < grid.Rows && Contains(outline, x, y))
                {
                    counts[row * grid.Columns + column]++;
                }
            }
        }
        grid.Cells = new GridCell[counts.Length];
        for (int i = 0; i < counts.Length; i++)
        {
            double cx = grid.Origin.X + (i % grid.Columns + 0.5) * cellSize;
            double cy = grid.Origin.Y + (i / grid.Columns + 0.5) * cellSize;
            grid.Cells[i] = new GridCell((ushort)Math.Min(counts[i], ushort.MaxValue), (byte)(Contains(outline, cx, cy) ? 4 : 0));
        }
        return grid;
    }

    /// <summary>
    /// Even-odd test of a point against the outline (closed from the last corner to the first).
    /// </summary>
    private static bool Contains(PolygonPointList outline, double x, double y)
    {
        bool inside = false;
        for (int i = 0, j = outline.Count - 1; i < outline.Count; j = i++)
        {
            PolygonPoint a = outline[i], b = outline[j];
            if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
            {
                inside = !inside;
            }
        }
        return inside;
    }

    /// <summary>
    /// The cell-size box, its value under the window's name.
    /// </summary>
    private sealed class CellSizeBox : ValueGridNumberBox
    {
        internal double __naa52cd823b66ae2f51565341
        {
            get { return DoubleValue; }
            set { DoubleValue = value; }
        }
    }

    /// <summary>
    /// The point-threshold box, its whole-number value under the window's name.
    /// </summary>
    private sealed class CountBox : ValueGridNumberBox
    {
        internal int __nbd7333b06d436e7cae2560e0
        {
            get { return (int)Math.Round(DoubleValue); }
            set { DoubleValue = value; }
        }
    }
}
