/// <summary>
/// A tool window that lists four-column entries kept in AppState2.AppPaths.Entries, with row 0 as
/// the header and data rows from 1. LoadRows fills the grid from the stored list. AppendRow, edits
/// to column 4, and the delete, move and clear commands each rebuild and persist the list through
/// SaveRows. Clicking columns 1 to 3 of a data row flashes that row and raises RowPicked with its
/// three values. A user close raises CloseRequested and keeps the form open.
/// </summary>
internal class EntryListForm : ActivationAwareForm {
    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController themeController;
    private C1.Win.C1FlexGrid.C1FlexGrid grid;
    private C1.Win.C1Command.C1ToolBar toolBar;
    private C1.Win.C1Command.C1CommandLink deleteLink;
    private C1.Win.C1Command.C1Command deleteCommand;
    private C1.Win.C1Command.C1CommandLink moveUpLink;
    private C1.Win.C1Command.C1Command moveUpCommand;
    private C1.Win.C1Command.C1CommandLink moveDownLink;
    private C1.Win.C1Command.C1Command moveDownCommand;
    private C1.Win.C1Command.C1CommandLink clearLink;
    private C1.Win.C1Command.C1Command clearCommand;
    private C1.Win.C1Command.C1CommandHolder commandHolder;
    internal EntryListForm() {
        InitializeComponent();
        grid.Styles.SelectedRowHeader.BackColor = grid.Styles.Highlight.BackColor;
        grid.Styles.SelectedRowHeader.ForeColor = grid.Styles.Highlight.ForeColor;
        grid.Styles.Frozen.BackColor = grid.Styles.FrozenAlternate.BackColor = grid.Styles.Fixed.BackColor;
        grid.Styles.Focus.ForeColor = grid.Styles.Normal.ForeColor;
        grid.Styles.Focus.BackColor = grid.Styles.Normal.BackColor;
        grid.Styles.Highlight.ForeColor = grid.Styles.Normal.ForeColor;
        grid.Styles.Highlight.BackColor = grid.Styles.Normal.BackColor;
    }
    internal event System.EventHandler CloseRequested;
    internal event System.EventHandler<DataEventArgs<string[]>> RowPicked;
    /// <summary>
    /// The new row leaves column 4 empty and puts the cursor there for editing; it is saved at
    /// once, before column 4 is filled in.
    /// </summary>
    internal void AppendRow(string first, string second, string third) {
        int row = grid.Rows.Count;
        grid.Rows.Count = grid.Rows.Count + 1;
        grid[row, 1] = first;
        grid[row, 2] = second;
        grid[row, 3] = third;
        grid.Row = row;
        grid.Col = 4;
        clearCommand.Enabled = true;
        SaveRows();
    }
    internal void LoadRows() {
        // With no Export path the grid is emptied down to its header row and Entries is not read.
        if (AppState2.AppPaths.Export == null) {
            grid.Rows.Count = 1;
            return;
        }
        // Sized for one row per entry plus the header; for example, 5 entries give 6 rows, and if
        // 2 are skipped, row ends at 4.
        grid.Rows.Count = AppState2.AppPaths.Entries.Count + 1;
        int row = 1;
        foreach (string item in AppState2.AppPaths.Entries) {
            if (!string.IsNullOrWhiteSpace(item)) {
                // Entries that are blank or have fewer than four fields are skipped; the unused
                // trailing rows are dropped after the loop.
                string[] lines = item.Split('\t');
                if (lines.Length > 3) {
                    grid[row, 1] = lines[0];
                    grid[row, 2] = lines[1];
                    grid[row, 3] = lines[2];
                    grid[row, 4] = lines[3];
                    row++;
                }
            }
        }
        grid.Rows.Count = row;
        if (row > 1) {
            grid.Col = 4;
            grid.Row = 1;
            clearCommand.Enabled = true;
        } else {
            clearCommand.Enabled = false;
        }
    }
    protected override void OnLoad(System.EventArgs e) {
        base.OnLoad(e);
        // Places the window against the owner's right edge, which needs Owner to be set before the
        // form loads.
        Location = new System.Drawing.Point(Owner.Right, Owner.Top);
    }
    protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e) {
        // Only closes started by the user are cancelled; closes for other reasons go ahead.
        if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing) {
            e.Cancel = true;
            CloseRequested?.Invoke(this, System.EventArgs.Empty);
        }
    }
    private void OnGridMouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
        int r = grid.HitTest(e.X, e.Y).Row;
        // r > 0 leaves out the header row.
        if (r > 0) {
            int c = grid.HitTest(e.X, e.Y).Column;
            if ((c >= 1) && (c <= 3)) {
                C1.Win.C1FlexGrid.CellRange cr = grid.GetCellRange(r, 1, r, 3);
                // Update paints the highlighted style before the 100 ms Sleep, which blocks the UI
                // thread, and the row then returns to the Frozen style.
                cr.Style = grid.Styles.SelectedRowHeader;
                grid.Update();
                System.Threading.Thread.Sleep(100);
                cr.Style = grid.Styles.Frozen;
                string[] dg = {grid[r, 1].ToString(), grid[r, 2].ToString(), grid[r, 3].ToString()};
                RowPicked?.Invoke(this, new DataEventArgs<string[]>(dg));
            }
        }
    }
    private void OnGridRowColChange(object sender, System.EventArgs e) {
        // Keeps the cursor out of columns 1 to 3. With 3 data rows (Rows.Count 4) and Row 3, move
        // up is enabled and move down is not, since 3 < 3 fails.
        if ((grid.Row >= 1) && (grid.Col >= 1) && (grid.Col <= 3)) {
            grid.Col = 4;
        }
        deleteCommand.Enabled = grid.Rows.Count > 1;
        moveUpCommand.Enabled = grid.Row > 1;
        moveDownCommand.Enabled = (grid.Row >= 1) && (grid.Row < (grid.Rows.Count - 1));
    }
    private void OnGridAfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
        // Edits are saved only for column 4, the one column where the cursor rests.
        if (e.Col == 4) {
            SaveRows();
        }
    }
    private void OnDeleteClick(object sender, C1.Win.C1Command.ClickEventArgs e) {
        if (grid.Row >= 1) {
            grid.Rows.Remove(grid.Row);
            clearCommand.Enabled = grid.Rows.Count > 1;
            // Called with null arguments to refresh the command states after the row count
            // changes.
            OnGridRowColChange(null, null);
            SaveRows();
        }
    }
    private void OnMoveUpClick(object sender, C1.Win.C1Command.ClickEventArgs e) {
        if (grid.Row >= 2) {
            // SwapWithRow also moves the cursor, so repeated clicks keep moving the same entry.
            SwapWithRow(grid.Row - 1);
            SaveRows();
        }
    }
    private void OnMoveDownClick(object sender, C1.Win.C1Command.ClickEventArgs e) {
        if (grid.Row < grid.Rows.Count - 1) {
            SwapWithRow(grid.Row + 1);
            SaveRows();
        }
    }
    private void OnClearClick(object sender, C1.Win.C1Command.ClickEventArgs e) {
        if (MessageHelper.Confirm(new string[] { ZalriZo.Properties.Resources.gjp })) {
            // Keeps only the header row.
            grid.Rows.Count = 1;
            clearCommand.Enabled = false;
            OnGridRowColChange(null, null);
            SaveRows();
        }
    }
    private void SwapWithRow(int r) {
        // The loop reads grid.Row as the source row, so the cursor moves only after all four cells
        // are swapped.
        for (int c = 1; c <= 4; c++) {
            object o = grid[grid.Row, c];
            grid[grid.Row, c] = grid[r, c];
            grid[r, c] = o;
        }
        grid.Row = r;
    }
    private void SaveRows() {
        // Rebuilds the whole list in grid order, joining the four columns of each row with the
        // same separator string, and then saves it.
        AppState2.AppPaths.Entries.Clear();
        for (int i = 1; i < grid.Rows.Count; i++) {
            string gba = grid[i, 1] + ResourceStrings.Get(32867) + grid[i, 2] + ResourceStrings.Get(32867) + grid[i, 3] + ResourceStrings.Get(32867) + grid[i, 4];
            AppState2.AppPaths.Entries.Add(gba);
        }
        AppState2.AppPaths.Save();
    }
    protected override void Dispose(bool disposing) {
        if (disposing) {
            components?.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryListForm));
        themeController = new C1.Win.C1Themes.C1ThemeController();
        grid = new C1.Win.C1FlexGrid.C1FlexGrid();
        toolBar = new C1.Win.C1Command.C1ToolBar();
        deleteLink = new C1.Win.C1Command.C1CommandLink();
        deleteCommand = new C1.Win.C1Command.C1Command();
        moveUpLink = new C1.Win.C1Command.C1CommandLink();
        moveUpCommand = new C1.Win.C1Command.C1Command();
        moveDownLink = new C1.Win.C1Command.C1CommandLink();
        moveDownCommand = new C1.Win.C1Command.C1Command();
        clearLink = new C1.Win.C1Command.C1CommandLink();
        clearCommand = new C1.Win.C1Command.C1Command();
        commandHolder = new C1.Win.C1Command.C1CommandHolder();
        ((System.ComponentModel.ISupportInitialize)(themeController)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(grid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(commandHolder)).BeginInit();
        SuspendLayout();
        resources.ApplyResources(grid, ResourceStrings.Get(33042));
        grid.ExtendLastCol = true;
        grid.Name = ResourceStrings.Get(33042);
        grid.Rows.DefaultSize = 22;
        grid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
        grid.StyleInfo = resources.GetString(ResourceStrings.Get(33007));
        themeController.SetTheme(grid, ResourceStrings.Get(33035));
        grid.RowColChange += new System.EventHandler(OnGridRowColChange);
        grid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(OnGridAfterEdit);
        grid.MouseClick += new System.Windows.Forms.MouseEventHandler(OnGridMouseClick);
        resources.ApplyResources(toolBar, ResourceStrings.Get(39203));
        toolBar.CommandHolder = null;
        toolBar.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[]{deleteLink, moveUpLink, moveDownLink, clearLink});
        toolBar.Movable = false;
        toolBar.Name = ResourceStrings.Get(39203);
        themeController.SetTheme(toolBar, ResourceStrings.Get(33035));
        toolBar.VisualStyle = C1.Win.C1Command.VisualStyle.Office2013;
        toolBar.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2013;
        deleteLink.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
        deleteLink.Command = deleteCommand;
        deleteCommand.Enabled = false;
        deleteCommand.Name = ResourceStrings.Get(39227);
        resources.ApplyResources(deleteCommand, ResourceStrings.Get(39227));
        deleteCommand.Click += new C1.Win.C1Command.ClickEventHandler(OnDeleteClick);
        moveUpLink.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
        moveUpLink.Command = moveUpCommand;
        moveUpLink.Delimiter = true;
        moveUpLink.SortOrder = 1;
        moveUpCommand.Name = ResourceStrings.Get(39217);
        resources.ApplyResources(moveUpCommand, ResourceStrings.Get(39217));
        moveUpCommand.Click += new C1.Win.C1Command.ClickEventHandler(OnMoveUpClick);
        moveDownLink.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
        moveDownLink.Command = moveDownCommand;
        moveDownLink.SortOrder = 2;
        moveDownCommand.Enabled = false;
        moveDownCommand.Name = ResourceStrings.Get(39175);
        resources.ApplyResources(moveDownCommand, ResourceStrings.Get(39175));
        moveDownCommand.Click += new C1.Win.C1Command.ClickEventHandler(OnMoveDownClick);
        clearLink.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
        clearLink.Command = clearCommand;
        clearLink.Delimiter = true;
        clearLink.SortOrder = 3;
        clearCommand.Name = ResourceStrings.Get(39195);
        resources.ApplyResources(clearCommand, ResourceStrings.Get(39195));
        clearCommand.Click += new C1.Win.C1Command.ClickEventHandler(OnClearClick);
        commandHolder.Commands.Add(clearCommand);
        commandHolder.Commands.Add(deleteCommand);
        commandHolder.Commands.Add(moveUpCommand);
        commandHolder.Commands.Add(moveDownCommand);
        commandHolder.Owner = this;
        resources.ApplyResources(this, ResourceStrings.Get(32976));
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        Controls.Add(grid);
        Controls.Add(toolBar);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ResourceStrings.Get(39184);
        ShowIcon = false;
        ShowInTaskbar = false;
        themeController.SetTheme(this, ResourceStrings.Get(33035));
        ((System.ComponentModel.ISupportInitialize)(themeController)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(grid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(commandHolder)).EndInit();
        ResumeLayout(false);
    }
}
