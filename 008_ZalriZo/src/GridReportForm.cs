/*
 * Shows the results of a grid classification and writes them out to files. A GridModel holds a
 * flat, row-major array of GridCell values, and each cell has a fixed hint number and a small
 * bit-packed state. ClassifyCells clears the states, runs FloodFill from cell (0,0), then tags
 * each unfilled cell by comparing its hint with the threshold, and stores the resulting counts on
 * the model. The summary save and SaveState write those counts and their percentage. The drawing
 * export writes the points passed to SetResults, then one square for each opened cell. User closes
 * and resets are handed to listeners through events; a reset drops the model and disables the
 * results panel, which SaveStateIfEnabled checks before writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using __nbc07fdc0d074166add6118ab = IRedrawable;
using __n7251274eafa01bbf49e54d46 = TextFormatter;
using EditModel = PolygonPoint;
using CellBounds = PolygonPoint;
using CellCollection = PolygonPointList;

internal partial class GridReportForm : ActivationAwareForm
{
    /// <summary>
    /// Grid whose counts and cells feed every save and export below; set to null on reset, so those
    /// handlers depend on it being present again before they run.
    /// </summary>
    private GridModel model;
    private IContainer components;
    private C1.Win.C1Themes.C1ThemeController themeController;
    private C1.Win.C1Input.C1Button button1;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private Label label6;
    private Label label7;
    private C1.Win.C1Input.C1Button button2;
    private Panel resultsPanel;
    private Label label8;
    private Label label9;
    private Label label10;
    private C1.Win.C1Input.C1Button button3;
    private C1.Win.C1Input.C1Button button4;
    private Label label11;

    /// <summary>
    /// Raised in place of a user-initiated close, so listeners decide what happens to the window.
    /// </summary>
    internal event EventHandler CloseRequested;

    /// <summary>
    /// Raised after the form has dropped its model and disabled the results panel.
    /// </summary>
    internal event EventHandler ResetRequested;

    public GridReportForm(__nbc07fdc0d074166add6118ab source)
    {
        this.fal = source;
        this.fbz();
    }

    /// <summary>
    /// Stores the point list that OnExportDrawing later walks by index and count.
    /// </summary>
    public void SetResults(CellCollection results)
    {
        this.fan = results;
    }

    /// <summary>
    /// The results panel being enabled serves as the sign that a model with counts is present; a
    /// reset disables it, so nothing is written after a reset.
    /// </summary>
    internal void SaveStateIfEnabled()
    {
        if (this.resultsPanel.Enabled)
        {
            this.SaveState();
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Restores two stored settings from the app configuration, falling back to 1.0 and 50 when
        // no value is stored.
        this.fbb.__naa52cd823b66ae2f51565341 = AppState2.AppConfig.__n54f6c2c8befae0d0c8ac7725(ResourceStrings.fzy(54675), 1.0);
        this.fay.__nbd7333b06d436e7cae2560e0 = AppState2.AppConfig.__naa52cd823b66ae2f51565341(ResourceStrings.fzy(54642), 50);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Only a close started by the user is cancelled and turned into CloseRequested; closes for
        // any other reason go ahead normally.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }
        base.OnFormClosing(e);
    }

    private void OnReset(object sender, EventArgs e)
    {
        // Clearing the model and disabling the panel together keeps SaveStateIfEnabled from
        // reading a null model.
        this.model = null;
        this.resultsPanel.Enabled = false;
        ResetRequested?.Invoke(sender, e);
    }

    private void OnSaveSummary(object sender, EventArgs e)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.DefaultExt = ResourceStrings.fzy(56225);
            dialog.Filter = ZalriZo.Properties.Resources.gik;
            if (dialog.ShowDialog(AppState2.MainForm) == DialogResult.OK)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(this.model.ValidCount);
                builder.Append(ResourceStrings.fzy(38316));
                builder.Append(this.model.MarkedCount);
                builder.Append(ResourceStrings.fzy(38316));
                // Percentage of valid cells that are marked, e.g. 50 marked of 200 valid gives
                // 25.0, then formatted with 2 decimals.
                double ratio = (double) this.model.MarkedCount / (double) this.model.ValidCount * 100.0;
                builder.AppendLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(ratio, 2));
                File.WriteAllText(dialog.FileName, builder.ToString(), Encoding.GetEncoding(ResourceStrings.fzy(50269)));
            }
        }
    }

    private void OnExportDrawing(object sender, EventArgs e)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.DefaultExt = ResourceStrings.fzy(54572);
            dialog.Filter = ResourceStrings.fzy(54568);
            if (dialog.ShowDialog(AppState2.MainForm) == DialogResult.OK)
            {
                // The file is overwritten (append is false) and written as ASCII.
                using (StreamWriter writer = new StreamWriter(dialog.FileName, false, Encoding.ASCII))
                {
                    writer.WriteLine(ZalriZo.Properties.Resources.giv);
                    writer.WriteLine(ResourceStrings.fzy(39917));
                    writer.WriteLine(ResourceStrings.fzy(54538));
                    writer.WriteLine(ResourceStrings.fzy(35987));
                    writer.WriteLine(ResourceStrings.fzy(54531));
                    writer.WriteLine(ResourceStrings.fzy(54556));
                    writer.WriteLine(ResourceStrings.fzy(50281));
                    writer.WriteLine(ResourceStrings.fzy(54555));
                    writer.WriteLine(ResourceStrings.fzy(50281));
                    // Reads the first and last result points so the static check on EditModel can
                    // compare them.
                    CellBounds first = (CellBounds) this.fan.__n42dc869db5c3559c5d8cc69d;
                    CellBounds last = (CellBounds) this.fan.__n216a6bbd2653609466e44d1a;
                    // When that check returns true, the last point is left out of the loop, so a
                    // list of 5 points writes 4 records; otherwise every point is written.
                    int count = EditModel.__nbd7333b06d436e7cae2560e0(ref first, ref last) ? this.fan.Count - 1 : this.fan.Count;
                    for (int i = 0; i < count; i++)
                    {
                        writer.WriteLine(ResourceStrings.fzy(39917));
                        writer.WriteLine(ResourceStrings.fzy(54550));
                        writer.WriteLine(ResourceStrings.fzy(35987));
                        writer.WriteLine(ResourceStrings.fzy(54531));
                        writer.WriteLine(ResourceStrings.fzy(54545));
                        // Each point record carries its two coordinates, each formatted to 3
                        // decimals.
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(this.fan[i].__n54f6c2c8befae0d0c8ac7725, 3));
                        writer.WriteLine(ResourceStrings.fzy(54508));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(this.fan[i].__nc1f2b4b3c8d9f1c2cb5cc969, 3));
                    }
                    int index = 0;
                    writer.WriteLine(ResourceStrings.fzy(39917));
                    writer.WriteLine(ResourceStrings.fzy(54507));
                    writer.WriteLine(ResourceStrings.fzy(35987));
                    writer.WriteLine(ResourceStrings.fzy(54531));
                    // Walks all cells in array order; index follows the array position, so it must
                    // advance for skipped cells too, or every later square would land at the wrong
                    // row and column.
                    foreach (GridCell current in this.model.Cells)
                    {
                        // Only opened cells get a square. These are cells that ClassifyCells
                        // tagged with a hint below the threshold, which is also what MarkedCount
                        // counts.
                        if (!current.IsOpened)
                        {
                            index++;
                            continue;
                        }
                        // Row-major mapping back to grid position, e.g. with 10 columns, index 23
                        // gives column 3, row 2.
                        int column = index % this.model.Columns;
                        int row = index / this.model.Columns;
                        // Lower corner of the cell: column times CellSize plus the origin's first
                        // coordinate, and row times CellSize plus its second. With CellSize 1.0
                        // and origin (0,0), cell 23 starts at (3,2).
                        EditModel corner = new EditModel(column * this.model.CellSize + this.model.Origin.__n54f6c2c8befae0d0c8ac7725, row * this.model.CellSize + this.model.Origin.__nc1f2b4b3c8d9f1c2cb5cc969);
                        writer.WriteLine(ResourceStrings.fzy(39917));
                        writer.WriteLine(ResourceStrings.fzy(54498));
                        writer.WriteLine(ResourceStrings.fzy(35987));
                        writer.WriteLine(ResourceStrings.fzy(54524));
                        writer.WriteLine(ResourceStrings.fzy(54545));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__n54f6c2c8befae0d0c8ac7725, 3));
                        writer.WriteLine(ResourceStrings.fzy(54508));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__nc1f2b4b3c8d9f1c2cb5cc969, 3));
                        // The remaining corners are written in this order: (x+size, y), (x,
                        // y+size), then (x+size, y+size).
                        writer.WriteLine(ResourceStrings.fzy(36788));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__n54f6c2c8befae0d0c8ac7725 + this.model.CellSize, 3));
                        writer.WriteLine(ResourceStrings.fzy(54521));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__nc1f2b4b3c8d9f1c2cb5cc969, 3));
                        writer.WriteLine(ResourceStrings.fzy(36715));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__n54f6c2c8befae0d0c8ac7725, 3));
                        writer.WriteLine(ResourceStrings.fzy(54516));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__nc1f2b4b3c8d9f1c2cb5cc969 + this.model.CellSize, 3));
                        writer.WriteLine(ResourceStrings.fzy(36682));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__n54f6c2c8befae0d0c8ac7725 + this.model.CellSize, 3));
                        writer.WriteLine(ResourceStrings.fzy(54515));
                        writer.WriteLine(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(corner.__nc1f2b4b3c8d9f1c2cb5cc969 + this.model.CellSize, 3));
                        index++;
                    }
                    writer.WriteLine(ZalriZo.Properties.Resources.giu);
                }
            }
        }
    }

    private void SaveState()
    {
        string path = Path.Combine(AppState2.AppPaths.gxv, ResourceStrings.fzy(33124));
        Stream output = null;
        try
        {
            // Creates the file, or truncates it if it already exists, in the application path
            // folder.
            output = File.Create(path);
            using (BinaryWriter writer = new BinaryWriter(output))
            {
                // Once the BinaryWriter owns the stream, the local is cleared so the finally block
                // disposes the stream only if the writer could not be created, and never twice.
                output = null;
                // Leading integer 1 comes before the formatted counts and percentage.
                writer.Write(1);
                writer.Write(TextFormatter.__n216a6bbd2653609466e44d1a(this.model.ValidCount));
                writer.Write(TextFormatter.__n216a6bbd2653609466e44d1a(this.model.MarkedCount));
                // Same percentage as the text summary, e.g. 200 valid and 50 marked gives 25.00.
                double ratio = (double) this.model.MarkedCount / (double) this.model.ValidCount * 100.0;
                writer.Write(__n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(ratio, 2));
            }
        }
        finally
        {
            output?.Dispose();
        }
    }

    /// <summary>
    /// Must run with Cells, Columns, Rows and Threshold already set on the model; afterwards
    /// ValidCount and MarkedCount reflect the fresh classification.
    /// </summary>
    private void ClassifyCells()
    {
        GridCell[] cells = this.model.Cells;
        for (int i = 0; i < cells.Length; i++)
        {
            // Clears the fill and tag bits but keeps the flag bit, so flags survive a
            // reclassification.
            cells[i].ClearState();
        }
        FloodFill(this.model);
        int validCount = 0;
        int markedCount = 0;
        cells = this.model.Cells;
        int index = 0;
        while (index < cells.Length)
        {
            GridCell cell = cells[index];
            if (!cell.IsFilled)
            {
                // A hint at or above the threshold sets state bit 1; a hint below it sets bit 2,
                // which makes the cell opened and counts it as marked.
                bool flag = cell.Hint >= this.model.Threshold;
                cell.SetState(flag);
                validCount++;
                if (!flag)
                {
                    markedCount++;
                }
            }
            index++;
        }
        this.model.ValidCount = validCount;
        this.model.MarkedCount = markedCount;
    }

    /// <summary>
    /// Fills every cell reachable from (0,0) through neighbours whose hint is 0, then grows the
    /// filled area by one ring of interior, unflagged cells.
    /// </summary>
    private static void FloodFill(GridModel grid)
    {
        Stack<Tuple<int, int>> stack = new Stack<Tuple<int, int>>();
        stack.Push(new Tuple<int, int>(0, 0));
        while (stack.Count > 0)
        {
            Tuple<int, int> position = stack.Pop();
            int x = position.Item1;
            int y = position.Item2;
            // A cell can be pushed more than once before it is popped; this check makes repeat
            // visits do nothing.
            if (grid.GetCell(x, y).IsFilled)
            {
                continue;
            }
            GridCell cell = grid.GetCell(x, y);
            // The start cell (0,0) is filled whatever its hint, because only neighbours are tested
            // for a hint of 0.
            cell.IsFilled = true;
            if ((x > 0) && (grid.GetCell(x - 1, y).Hint == 0))
            {
                stack.Push(new Tuple<int, int>(x - 1, y));
            }
            if ((y > 0) && (grid.GetCell(x, y - 1).Hint == 0))
            {
                stack.Push(new Tuple<int, int>(x, y - 1));
            }
            if ((x < (grid.Columns - 1)) && (grid.GetCell(x + 1, y).Hint == 0))
            {
                stack.Push(new Tuple<int, int>(x + 1, y));
            }
            if ((y < (grid.Rows - 1)) && (grid.GetCell(x, y + 1).Hint == 0))
            {
                stack.Push(new Tuple<int, int>(x, y + 1));
            }
        }
        // Only interior cells are examined, from 1 to Columns-2 and 1 to Rows-2, so every
        // neighbour index stays inside the grid and border cells are never added here.
        int lastColumn = grid.Columns - 2;
        for (int i = 1; i <= lastColumn; i++)
        {
            int lastRow = grid.Rows - 2;
            for (int j = 1; j <= lastRow; j++)
            {
                if (!grid.GetCell(i, j).IsFilled && ((grid.GetCell(i - 1, j).IsFilled || grid.GetCell(i + 1, j).IsFilled) || (grid.GetCell(i, j - 1).IsFilled || grid.GetCell(i, j + 1).IsFilled)))
                {
                    if (!grid.GetCell(i, j).IsFlagged)
                    {
                        // Marks the cell with the seen bit instead of filling it at once, so a
                        // cell added in this sweep cannot make a later neighbour in the same sweep
                        // qualify; the grow stays exactly one cell deep.
                        grid.GetCell(i, j).MarkSeen();
                    }
                }
            }
        }
        GridCell[] cells = grid.Cells;
        for (int k = 0; k < cells.Length; k++)
        {
            // Turns every seen cell into a filled cell only after the sweep has finished.
            cells[k].ResolveSeen();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Grid parameters and cells. Cells are stored row by row, so Cells.Length is expected to equal
    /// Columns times Rows.
    /// </summary>
    private class GridModel
    {
        private double cellSize;
        private int threshold;
        private int margin;
        private EditModel origin;
        private int columns;
        private int rows;
        private GridReportForm.GridCell[] cells;
        private int validCount;
        private int markedCount;

        internal double CellSize
        {
            get => 
                this.cellSize;
            set
            {
                this.cellSize = value;
            }
        }

        internal int Threshold
        {
            get => 
                this.threshold;
            set
            {
                this.threshold = value;
            }
        }

        internal int Margin
        {
            get => 
                this.margin;
            set
            {
                this.margin = value;
            }
        }

        internal EditModel Origin
        {
            get => 
                this.origin;
            set
            {
                this.origin = value;
            }
        }

        internal int Columns
        {
            get => 
                this.columns;
            set
            {
                this.columns = value;
            }
        }

        internal int Rows
        {
            get => 
                this.rows;
            set
            {
                this.rows = value;
            }
        }

        internal GridReportForm.GridCell[] Cells
        {
            get => 
                this.cells;
            set
            {
                this.cells = value;
            }
        }

        internal int ValidCount
        {
            get => 
                this.validCount;
            set
            {
                this.validCount = value;
            }
        }

        internal int MarkedCount
        {
            get => 
                this.markedCount;
            set
            {
                this.markedCount = value;
            }
        }

        /// <summary>
        /// Row-major lookup, e.g. with 10 columns, (3,2) maps to index 2*10+3 = 23; coordinates are
        /// not range-checked.
        /// </summary>
        internal GridReportForm.GridCell GetCell(int x, int y) => 
            this.Cells[(y * this.Columns) + x];
    }

    /// <summary>
    /// State bits: the low two bits hold 3 for filled, 2 for opened and 1 for a hint at or above
    /// the threshold; bit 4 is the flag, and bit 8 is a pending seen mark used by FloodFill.
    /// </summary>
    private class GridCell
    {
        private byte state;
        private readonly ushort hint;

        internal GridCell(ushort hint, byte state)
        {
            this.hint = hint;
            this.state = state;
        }

        internal ushort Hint =>
            this.hint;

        internal bool IsFlagged =>
            ((this.state & 4) == 4);

        internal bool IsOpened =>
            ((this.state & 3) == 2);

        internal bool IsFilled
        {
            get => 
                ((this.state & 3) == 3);
            set
            {
                // Writes 3 or 0 into the low two bits, keeps bit 4 and drops bit 8.
                this.state = (byte) ((this.state & 4) | (value ? 3 : 0));
            }
        }

        internal void ClearState()
        {
            this.state = (byte) (this.state & 4);
        }

        internal void SetState(bool flag)
        {
            // ORs into the low bits, so it relies on ClearState having zeroed them first;
            // otherwise 1|2 would read as filled.
            this.state = (byte) (this.state | (flag ? 1 : 2));
        }

        internal void MarkSeen()
        {
            this.state = (byte) (this.state | 8);
        }

        internal void ResolveSeen()
        {
            if ((this.state & 8) != 0)
            {
                // Drops the seen bit; setting IsFilled then sets the low bits to 3 while keeping
                // the flag.
                this.state = (byte) (this.state & 7);
                this.IsFilled = true;
            }
        }
    }
}
