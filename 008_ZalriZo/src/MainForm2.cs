/*
 * Loads a SeriesTable from a file the user picks, lists its rows in flexGrid1 and shows the
 * selected row's detail in flexGrid2, with five statistic labels beneath. The shared field
 * segmentIndex links the two grids: flexGrid1's selection handler sets it, and ShowSelectedRow,
 * UpdateStatistics and the histogram dialog read it. BindSeriesGrid must run after each new table
 * is assigned, because it resets segmentIndex and then reselects the first row, which in turn
 * fills the detail grid. The form switches between a collapsed client height and the taller height
 * from the designer layout. A user's attempt to close the form becomes a CloseRequested event
 * instead of a close.
 */
using __nbc07fdc0d074166add6118ab = IRedrawable;
using __n7251274eafa01bbf49e54d46 = TextFormatter;

internal partial class MainForm2 : ActivationAwareForm {
#pragma warning disable IDE1006
    private const double DefaultSpacing = 12.0;

#pragma warning restore IDE1006
    private System.ComponentModel.IContainer components;

#pragma warning disable IDE1006
    private C1.Win.C1Themes.C1ThemeController c1ThemeController1;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private C1.Win.C1FlexGrid.C1FlexGrid flexGrid1;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label headerLabel;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.C1Button createButton;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label bodyLabel1;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.C1Button shapeButton;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1FlexGrid.C1FlexGrid flexGrid2;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label368;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label370;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label372;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label673;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label675;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label677;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label691;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private System.Windows.Forms.Label passCountLabel;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label438;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label648;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label649;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label650;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.GroupBox groupBox4;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.GroupBox groupBox3;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Panel bodyLabel3;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private System.Windows.Forms.Label label319;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.C1Button saveButton;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.C1SplitButton resultsExportButton;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.DropDownItem csvItem;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.DropDownItem mapItem;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.DropDownItem shapefilePolygonItem;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.DropDownItem shapefilePointItem;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.DropDownItem kmlItem;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
    private C1.Win.C1Input.C1Button createPolyButton;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private C1.Win.C1Input.C1Button checker;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

    internal MainForm2(__nbc07fdc0d074166add6118ab e) {
        this.cutoff = double.MinValue;
        this.viewer = e;
        this.InitializeComponent();
        // The collapsed height is bodyLabel3's bottom edge plus a margin equal to its left offset:
        // Bottom 300 and Left 12 give 312.
        this.maxContentHeight = (this.bodyLabel3.Bottom + this.bodyLabel3.Left);
        // Captured after InitializeComponent and before the resize below, so it holds the
        // designer's full height, which LoadFromDataFile restores.
        this.expandedClientHeight = this.ClientSize.Height;
        this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.maxContentHeight);
        ((System.Windows.Forms.Control)this.saveButton).Visible = false;
        this.label650.Visible = false;
    }

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    /// <summary>
    /// Client height of the collapsed form, used by the constructor and by createButton_Click.
    /// </summary>
    private readonly int maxContentHeight;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    /// <summary>
    /// Client height of the expanded form, as laid out in the designer.
    /// </summary>
    private readonly int expandedClientHeight;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private double cutoff;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private double tangentMax;
    private double tangentMin;
    private double tangentStep;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private int selectedColor;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    private SeriesTable shapefile;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

#pragma warning disable IDE1006
#pragma warning disable CA1823 // Unused field
    /// <summary>
    /// -1 means no row is selected. Otherwise it is the zero-based table row, which is
    /// flexGrid1.Row - 1 because row 0 of flexGrid1 is the header row.
    /// </summary>
    private int segmentIndex;
#pragma warning restore CA1823 // Unused field

#pragma warning restore IDE1006

    /// <summary>
    /// Raised in place of closing when the user closes the window, so the subscriber decides what
    /// happens to the form.
    /// </summary>
    internal event System.EventHandler CloseRequested;

    private static string DataFilePath {
        get {
            // A fixed file name joined to the folder in AppState2.AppPaths.gxv. SaveToDataFile and
            // LoadFromDataFile both use this path.
            return System.IO.Path.Combine(AppState2.AppPaths.gxv, ResourceStrings.fzy(33116));
        }
    }

    internal void SaveToDataFile() {
        // With no table loaded there is nothing to write, so this returns quietly.
        if (this.shapefile == null) {
            return;
        }

        try {
            this.shapefile.dgy(DataFilePath);
        } catch (System.Exception ex) {
            // A failure is passed to MessageHelper together with the resource text ghh, so the
            // exception never reaches the caller.
            MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
        }
    }

    protected override void OnShown(System.EventArgs e) {
        base.OnShown(e);
        // With no table, or an empty one, the file picker opens at once, as if the user had
        // clicked createButton.
        if (this.shapefile == null || this.shapefile.RowCount == 0) {
            this.createButton.PerformClick();
        }
    }

    protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e) {
        // Only a user close is cancelled. Other close reasons, such as the application exiting,
        // still close the form.
        if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing) {
            e.Cancel = true;
            this.CloseRequested?.Invoke(this, System.EventArgs.Empty);
        }

        base.OnFormClosing(e);
    }

    private void flexGrid1_SelChange(object sender, System.EventArgs e) {
        // Reselecting the current row does nothing. For example, segmentIndex 2 with Row 3 returns
        // without redrawing.
        if (this.flexGrid1.Row == this.segmentIndex + 1) {
            return;
        }

        // Row 0 is the header, and a value below 0 means no row, so both clear the selection
        // without touching flexGrid2.
        if (this.flexGrid1.Row <= 0) {
            this.segmentIndex = -1;
        } else {
            this.segmentIndex = this.flexGrid1.Row - 1;
            this.ShowSelectedRow();
        }

        // The viewer is redrawn after every real change of selection, including a change to no
        // selection.
        this.viewer.RedrawOverride();
    }

    private void grid_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e) {
        // Cancels any selection whose leftmost column is not 0, so a selection can only start in
        // the first column.
        if (e.NewRange.LeftCol != 0) {
            e.Cancel = true;
        }
    }

    private void flexGrid2_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
        // Row 0 is the header row of flexGrid2 and holds no check box.
        if (e.Row <= 0) {
            return;
        }

        bool isChecked = this.flexGrid2.GetCellCheck(e.Row, 0) == C1.Win.C1FlexGrid.CheckEnum.Checked;
        // Checked rows use the Normal style. Unchecked rows use the named style, the same rule
        // ShowSelectedRow applies to every row.
        this.flexGrid2.Rows[e.Row].Style = isChecked ? this.flexGrid2.Styles.Normal : this.flexGrid2.Styles[ResourceStrings.fzy(54880)];
        this.UpdateStatistics();
    }

    private void createButton_Click(object sender, System.EventArgs e) {
        string fileName;
        using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog()) {
            dialog.Filter = ZalriZo.Properties.Resources.gkl;
            if (dialog.ShowDialog(AppState2.MainForm) != System.Windows.Forms.DialogResult.OK) {
                return;
            }

            fileName = dialog.FileName;
        }

        // A file whose upper-cased extension matches the resource string is opened directly. Any
        // other file goes through the encoding dialog in ImportSeriesFile.
        SeriesTable loaded = System.IO.Path.GetExtension(fileName).ToUpperInvariant() == ResourceStrings.fzy(60603)
            ? OpenSeriesFile(fileName)
            : ImportSeriesFile(fileName);
        // Null means the dialog was cancelled or loading failed, so the current table and grids
        // stay as they were.
        if (loaded != null) {
            this.shapefile = loaded;
            this.BindSeriesGrid();
            // After a new table is loaded, the form collapses and the save button and label650 are
            // hidden again.
            SingleHistogramForm.ResetRatios();
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.maxContentHeight);
            ((System.Windows.Forms.Control)this.saveButton).Visible = false;
            this.label650.Visible = false;
        }
    }

    private void shapeButton_Click(object sender, System.EventArgs e) {
        // Acts only when a row is selected. The dialog receives the table and the index of the
        // selected row.
        if (this.segmentIndex != -1) {
            using (SingleHistogramForm form = new SingleHistogramForm(this.shapefile, this.segmentIndex)) {
                if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    // OK from the dialog rebinds flexGrid2 and recomputes the statistics for the
                    // same row.
                    this.ShowSelectedRow();
                }
            }
        }
    }

    private void resultsExportButton_Click(object sender, System.EventArgs e) {
        // Clicking the main part of the split button just opens its list, so every export goes
        // through DropDownItemClicked.
        this.resultsExportButton.DroppedDown = true;
    }

    private void resultsExportButton_DropDownItemClicked(object sender, C1.Win.C1Input.DropDownItemClickedEventArgs e) {
        using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()) {
            dialog.DefaultExt = ResourceStrings.fzy(56225);
            dialog.Filter = ZalriZo.Properties.Resources.gik;
            if (dialog.ShowDialog(AppState2.MainForm) != System.Windows.Forms.DialogResult.OK) {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                // Each list item picks a SeriesTable call and flag. The final else covers kmlItem
                // and any other item.
                if (e.ClickedItem == this.csvItem) {
                    this.shapefile.dha(dialog.FileName);
                } else if (e.ClickedItem == this.mapItem) {
                    this.shapefile.dhb(dialog.FileName, false);
                } else if (e.ClickedItem == this.shapefilePolygonItem) {
                    this.shapefile.dhc(dialog.FileName, false);
                } else if (e.ClickedItem == this.shapefilePointItem) {
                    this.shapefile.dhb(dialog.FileName, true);
                } else {
                    this.shapefile.dhc(dialog.FileName, true);
                }

                MessageHelper.__n5af0acca57065538ce20fc86(new string[] { ZalriZo.Properties.Resources.gnx });
            } catch (System.Exception ex) {
                MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
            } finally {
                // The finally block restores the default cursor whether the export succeeded or
                // threw.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    private void exportButton_Click(object sender, System.EventArgs e) {
        using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()) {
            dialog.DefaultExt = ResourceStrings.fzy(60596);
            dialog.Filter = ZalriZo.Properties.Resources.gmr;
            if (dialog.ShowDialog(AppState2.MainForm) != System.Windows.Forms.DialogResult.OK) {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                // The report is written by ExportReport. Success and failure are reported in the
                // same way as in the other export handlers.
                this.ExportReport(dialog.FileName);
                MessageHelper.__n5af0acca57065538ce20fc86(new string[] { ZalriZo.Properties.Resources.gnx });
            } catch (System.Exception ex) {
                MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
            } finally {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    private void saveAsButton_Click(object sender, System.EventArgs e) {
        using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()) {
            dialog.DefaultExt = ResourceStrings.fzy(60592);
            dialog.Filter = ResourceStrings.fzy(32952);
            if (dialog.ShowDialog(AppState2.MainForm) != System.Windows.Forms.DialogResult.OK) {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                // Passes the chosen path to the same dgy call that SaveToDataFile uses with the
                // fixed data path.
                this.shapefile.dgy(dialog.FileName);
                MessageHelper.__n5af0acca57065538ce20fc86(new string[] { ZalriZo.Properties.Resources.gnx });
            } catch (System.Exception ex) {
                MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
            } finally {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    private void BindSeriesGrid() {
        this.shapefile.BindGrid(this.flexGrid1);
        // Clears the selection and the detail grid, so nothing shown still refers to a row of the
        // previous table.
        this.segmentIndex = -1;
        this.flexGrid2.DataSource = null;
        this.flexGrid1.Cols[0].Caption = ZalriZo.Properties.Resources.glw;
        this.flexGrid1.Cols[0].Width = 92;
        this.flexGrid1.Cols[1].Caption = ResourceStrings.fzy(50217);
        this.flexGrid1.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        this.flexGrid1.Cols[1].Width = 92;
        this.flexGrid1.Cols[2].Caption = ResourceStrings.fzy(50215);
        this.flexGrid1.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        this.flexGrid1.Cols[2].Width = 92;
        this.flexGrid1.Cols[3].Caption = ResourceStrings.fzy(50213);
        this.flexGrid1.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        this.flexGrid1.Cols[3].Width = 68;
        this.flexGrid1.Cols[4].Caption = ZalriZo.Properties.Resources.gpi;
        this.flexGrid1.Cols[4].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        // A one-pixel width keeps column 4 in the grid but practically out of sight.
        this.flexGrid1.Cols[4].Width = 1;
        // An empty table leaves the histogram button disabled and no row selected.
        this.shapeButton.Enabled = this.shapefile.RowCount > 0;
        if (this.shapefile.RowCount > 0) {
            // Row 0 first matches segmentIndex -1, so the handler returns early. Moving on to row
            // 1 is then a real change even if row 1 was already selected: it sets segmentIndex to
            // 0 and fills flexGrid2.
            this.flexGrid1.Row = 0;
            this.flexGrid1.Row = 1;
        }
    }

    private void ShowSelectedRow() {
        // Shows the selected row's name from the table, then binds that row's detail into
        // flexGrid2.
        this.label650.Text = this.shapefile.GetRowName(this.segmentIndex);
        this.shapefile.BindRowGrid(this.flexGrid2, this.segmentIndex);
        this.flexGrid2.Cols[0].Caption = string.Empty;
        this.flexGrid2.Cols[0].Width = 48;
        this.flexGrid2.Cols[1].Caption = ResourceStrings.fzy(50217);
        this.flexGrid2.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        this.flexGrid2.Cols[1].Width = 100;
        this.flexGrid2.Cols[2].Caption = ResourceStrings.fzy(50215);
        this.flexGrid2.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        this.flexGrid2.Cols[2].Width = 100;
        this.flexGrid2.Cols[3].Caption = ResourceStrings.fzy(50213);
        this.flexGrid2.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        this.flexGrid2.Cols[3].Width = 74;
        this.flexGrid2.Cols[4].Caption = ZalriZo.Properties.Resources.giq;
        this.flexGrid2.Cols[4].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
        // One pixel, as in flexGrid1, keeps column 4 practically hidden.
        this.flexGrid2.Cols[4].Width = 1;
        // Starts at 1 to skip the header row, and gives every row the style that matches its check
        // box in column 0.
        for (int row = 1; row < this.flexGrid2.Rows.Count; row++) {
            this.flexGrid2.Rows[row].Style = this.flexGrid2.GetCellCheck(row, 0) == C1.Win.C1FlexGrid.CheckEnum.Checked
                ? this.flexGrid2.Styles.Normal
                : this.flexGrid2.Styles[ResourceStrings.fzy(54880)];
        }

        this.UpdateStatistics();
    }

    private void LoadFromDataFile() {
        try {
            // If this throws, the assignment never happens and shapefile keeps whatever it held
            // before.
            this.shapefile = SeriesTable.dgv(DataFilePath);
        } catch (System.Exception ex) {
            MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
        }

        if (this.shapefile == null) {
            return;
        }

        this.BindSeriesGrid();
        // An unmodified table stays collapsed. A modified one gets its detail refreshed, the form
        // expanded to its designer height, and the save button and label650 shown.
        if (!this.shapefile.IsModified) {
            return;
        }

        this.ShowSelectedRow();
        this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.expandedClientHeight);
        ((System.Windows.Forms.Control)this.saveButton).Visible = true;
        this.label650.Visible = true;
    }

    private static SeriesTable ImportSeriesFile(string fileName) {
        // The encoding dialog is disposed by the using block even when the method returns from
        // inside the try.
        using (FileEncodingDialog dialog = new FileEncodingDialog(fileName)) {
            if (dialog.ShowDialog(AppState2.MainForm) == System.Windows.Forms.DialogResult.OK) {
                try {
                    // The file is parsed with the items and option index chosen in the dialog.
                    return SeriesTable.dgx(fileName, dialog.TargetItems, dialog.SelectedOptionIndex);
                } catch (System.Exception ex) {
                    MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
                }
            }

            // Reached when the dialog is cancelled or parsing failed.
            return null;
        }
    }

    private static SeriesTable OpenSeriesFile(string fileName) {
        try {
            return SeriesTable.dgw(fileName);
        } catch (System.Exception ex) {
            MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ZalriZo.Properties.Resources.ghh, ex.Message });
            // Returns null after reporting the error, which createButton_Click treats as "keep the
            // current table".
            return null;
        }
    }

    private void UpdateStatistics() {
        // ComputeStatistics returns a count and four values for the selected row.
        int count = this.shapefile.ComputeStatistics(this.segmentIndex, out double first, out double second, out double third, out double fourth);
        // A positive count shows the count and four values, each formatted with the argument 3.
        if (count > 0) {
            this.label649.Text = TextFormatter.__n216a6bbd2653609466e44d1a(count);
            this.label370.Text = __n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(first, 3);
            this.label438.Text = __n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(second, 3);
            this.label675.Text = __n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(third, 3);
            this.label691.Text = __n7251274eafa01bbf49e54d46.__n31f3e944208936b5ff53cfaf(fourth, 3);
            return;
        }

        // A count of zero or less blanks all five labels, so no values from an earlier row stay on
        // screen.
        this.label649.Text = this.label370.Text = this.label438.Text = string.Empty;
        this.label675.Text = this.label691.Text = string.Empty;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        // components holds the designer-created components and is disposed only on an explicit
        // Dispose, not from a finalizer.
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }
}
