using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class MainForm2
{
    private readonly IRedrawable viewer;

    /// <summary>
    /// On load the table the tool saved last time is read back (SaveToDataFile).
    /// </summary>
    private void MainForm2_Load(object sender, EventArgs e)
    {
        this.LoadFromDataFile();
    }

    /// <summary>
    /// The report: the enabled check points go to the project's GCP list (point name, X and Y,
    /// surveyed height, measured height = surveyed height plus the mean of the flagged points),
    /// then the standard report form is built from it.
    /// </summary>
    private void ExportReport(string fileName)
    {
        SeriesTable enabled = this.shapefile.FilterByEnabled(true);
        string path = System.IO.Path.Combine(AppState2.AppPaths.ReportSettingsPath, "GCP.dat");
        using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Create(path)))
        {
            writer.Write(0);
            int count = enabled == null ? 0 : enabled.RowCount;
            writer.Write(count);
            for (int row = 0; row < count; row++)
            {
                enabled.ComputeStatistics(row, out double mean, out _, out _, out _);
                enabled.GetSample(row, out double x, out double y, out double z);
                writer.Write(enabled.GetRowName(row));
                writer.Write(x);
                writer.Write(y);
                writer.Write(z);
                writer.Write(z + mean);
            }
        }
        ReportForm.BuildReportFile(fileName);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.c1ThemeController1 = new C1.Win.C1Themes.C1ThemeController();
        this.bodyLabel3 = new System.Windows.Forms.Panel();
        this.headerLabel = new System.Windows.Forms.Label();
        this.flexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.createButton = new C1.Win.C1Input.C1Button();
        this.shapeButton = new C1.Win.C1Input.C1Button();
        this.resultsExportButton = new C1.Win.C1Input.C1SplitButton();
        this.csvItem = new C1.Win.C1Input.DropDownItem();
        this.mapItem = new C1.Win.C1Input.DropDownItem();
        this.shapefilePolygonItem = new C1.Win.C1Input.DropDownItem();
        this.shapefilePointItem = new C1.Win.C1Input.DropDownItem();
        this.kmlItem = new C1.Win.C1Input.DropDownItem();
        this.createPolyButton = new C1.Win.C1Input.C1Button();
        this.label650 = new System.Windows.Forms.Label();
        this.flexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
        this.label648 = new System.Windows.Forms.Label();
        this.label649 = new System.Windows.Forms.Label();
        this.label368 = new System.Windows.Forms.Label();
        this.label370 = new System.Windows.Forms.Label();
        this.label372 = new System.Windows.Forms.Label();
        this.label438 = new System.Windows.Forms.Label();
        this.label673 = new System.Windows.Forms.Label();
        this.label675 = new System.Windows.Forms.Label();
        this.label677 = new System.Windows.Forms.Label();
        this.label691 = new System.Windows.Forms.Label();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
        this.bodyLabel1 = new System.Windows.Forms.Label();
        this.passCountLabel = new System.Windows.Forms.Label();
        this.label319 = new System.Windows.Forms.Label();
        this.saveButton = new C1.Win.C1Input.C1Button();
        this.checker = new C1.Win.C1Input.C1Button();
        this.bodyLabel3.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.tableLayoutPanel3.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.tableLayoutPanel2.SuspendLayout();
        this.SuspendLayout();
        //
        // bodyLabel3: the series list, which is all the window shows while collapsed
        //
        this.bodyLabel3.Controls.Add(this.headerLabel);
        this.bodyLabel3.Controls.Add(this.flexGrid1);
        this.bodyLabel3.Controls.Add(this.createButton);
        this.bodyLabel3.Controls.Add(this.shapeButton);
        this.bodyLabel3.Controls.Add(this.resultsExportButton);
        this.bodyLabel3.Controls.Add(this.createPolyButton);
        this.bodyLabel3.Location = new Point(12, 12);
        this.bodyLabel3.Name = "bodyLabel3";
        this.bodyLabel3.Size = new Size(560, 300);
        this.headerLabel.Location = new Point(0, 0);
        this.headerLabel.Name = "headerLabel";
        this.headerLabel.Size = new Size(560, 20);
        this.flexGrid1.AllowEditing = false;
        this.flexGrid1.ColumnInfo = "5,0,0,0,0,90,Columns:";
        this.flexGrid1.Location = new Point(0, 24);
        this.flexGrid1.Name = "flexGrid1";
        this.flexGrid1.Size = new Size(560, 236);
        this.flexGrid1.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.grid_BeforeSelChange);
        this.flexGrid1.RowColChange += new EventHandler(this.flexGrid1_SelChange);
        this.createButton.Location = new Point(0, 268);
        this.createButton.Name = "createButton";
        this.createButton.Size = new Size(100, 28);
        this.createButton.Text = "createButton";
        this.createButton.Click += new EventHandler(this.createButton_Click);
        this.shapeButton.Enabled = false;
        this.shapeButton.Location = new Point(106, 268);
        this.shapeButton.Name = "shapeButton";
        this.shapeButton.Size = new Size(100, 28);
        this.shapeButton.Text = "shapeButton";
        this.shapeButton.Click += new EventHandler(this.shapeButton_Click);
        this.csvItem.Text = "csvItem";
        this.mapItem.Text = "mapItem";
        this.shapefilePolygonItem.Text = "shapefilePolygonItem";
        this.shapefilePointItem.Text = "shapefilePointItem";
        this.kmlItem.Text = "kmlItem";
        this.resultsExportButton.DropDownItems.Add(this.csvItem);
        this.resultsExportButton.DropDownItems.Add(this.mapItem);
        this.resultsExportButton.DropDownItems.Add(this.shapefilePolygonItem);
        this.resultsExportButton.DropDownItems.Add(this.shapefilePointItem);
        this.resultsExportButton.DropDownItems.Add(this.kmlItem);
        this.resultsExportButton.Location = new Point(212, 268);
        this.resultsExportButton.Name = "resultsExportButton";
        this.resultsExportButton.Size = new Size(120, 28);
        this.resultsExportButton.Text = "resultsExportButton";
        this.resultsExportButton.Click += new EventHandler(this.resultsExportButton_Click);
        this.resultsExportButton.DropDownItemClicked += new C1.Win.C1Input.DropDownItemClickedEventHandler(this.resultsExportButton_DropDownItemClicked);
        this.createPolyButton.Location = new Point(338, 268);
        this.createPolyButton.Name = "createPolyButton";
        this.createPolyButton.Size = new Size(100, 28);
        this.createPolyButton.Text = "createPolyButton";
        this.createPolyButton.Click += new EventHandler(this.exportButton_Click);
        //
        // the selected series: its points and their statistics
        //
        this.label650.Location = new Point(12, 320);
        this.label650.Name = "label650";
        this.label650.Size = new Size(360, 20);
        this.flexGrid2.ColumnInfo = "5,0,0,0,0,90,Columns:";
        this.flexGrid2.Location = new Point(12, 344);
        this.flexGrid2.Name = "flexGrid2";
        this.flexGrid2.Size = new Size(360, 260);
        this.flexGrid2.Styles[ResourceStrings.fzy(54880)].ForeColor = SystemColors.GrayText;
        this.flexGrid2.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.grid_BeforeSelChange);
        this.flexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flexGrid2_AfterEdit);
        this.tableLayoutPanel3.ColumnCount = 2;
        this.tableLayoutPanel3.RowCount = 5;
        this.tableLayoutPanel3.Controls.Add(this.label648, 0, 0);
        this.tableLayoutPanel3.Controls.Add(this.label649, 1, 0);
        this.tableLayoutPanel3.Controls.Add(this.label368, 0, 1);
        this.tableLayoutPanel3.Controls.Add(this.label370, 1, 1);
        this.tableLayoutPanel3.Controls.Add(this.label372, 0, 2);
        this.tableLayoutPanel3.Controls.Add(this.label438, 1, 2);
        this.tableLayoutPanel3.Controls.Add(this.label673, 0, 3);
        this.tableLayoutPanel3.Controls.Add(this.label675, 1, 3);
        this.tableLayoutPanel3.Controls.Add(this.label677, 0, 4);
        this.tableLayoutPanel3.Controls.Add(this.label691, 1, 4);
        this.tableLayoutPanel3.Dock = DockStyle.Fill;
        this.tableLayoutPanel3.Name = "tableLayoutPanel3";
        foreach (Label label in new Label[] { this.label648, this.label649, this.label368, this.label370, this.label372, this.label438, this.label673, this.label675, this.label677, this.label691 })
        {
            label.AutoSize = true;
        }
        this.label648.Name = "label648";
        this.label649.Name = "label649";
        this.label368.Name = "label368";
        this.label370.Name = "label370";
        this.label372.Name = "label372";
        this.label438.Name = "label438";
        this.label673.Name = "label673";
        this.label675.Name = "label675";
        this.label677.Name = "label677";
        this.label691.Name = "label691";
        this.groupBox3.Controls.Add(this.tableLayoutPanel3);
        this.groupBox3.Location = new Point(384, 344);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new Size(188, 160);
        this.tableLayoutPanel2.ColumnCount = 1;
        this.tableLayoutPanel2.RowCount = 3;
        this.tableLayoutPanel2.Controls.Add(this.bodyLabel1, 0, 0);
        this.tableLayoutPanel2.Controls.Add(this.passCountLabel, 0, 1);
        this.tableLayoutPanel2.Controls.Add(this.label319, 0, 2);
        this.tableLayoutPanel2.Dock = DockStyle.Fill;
        this.tableLayoutPanel2.Name = "tableLayoutPanel2";
        this.bodyLabel1.AutoSize = true;
        this.bodyLabel1.Name = "bodyLabel1";
        this.passCountLabel.AutoSize = true;
        this.passCountLabel.Name = "passCountLabel";
        this.label319.AutoSize = true;
        this.label319.Name = "label319";
        this.groupBox4.Controls.Add(this.tableLayoutPanel2);
        this.groupBox4.Location = new Point(384, 510);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new Size(188, 60);
        this.saveButton.Location = new Point(384, 576);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new Size(90, 28);
        this.saveButton.Text = "saveButton";
        this.saveButton.Click += new EventHandler(this.saveAsButton_Click);
        this.checker.Location = new Point(482, 576);
        this.checker.Name = "checker";
        this.checker.Size = new Size(90, 28);
        this.checker.Text = "checker";
        this.checker.Visible = false;
        //
        // MainForm2
        //
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(584, 616);
        this.Controls.Add(this.bodyLabel3);
        this.Controls.Add(this.label650);
        this.Controls.Add(this.flexGrid2);
        this.Controls.Add(this.groupBox3);
        this.Controls.Add(this.groupBox4);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.checker);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MainForm2";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Load += new EventHandler(this.MainForm2_Load);
        this.bodyLabel3.ResumeLayout(false);
        this.tableLayoutPanel3.ResumeLayout(false);
        this.tableLayoutPanel3.PerformLayout();
        this.groupBox3.ResumeLayout(false);
        this.tableLayoutPanel2.ResumeLayout(false);
        this.tableLayoutPanel2.PerformLayout();
        this.groupBox4.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
