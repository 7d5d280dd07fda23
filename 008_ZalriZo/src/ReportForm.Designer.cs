partial class ReportForm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
        this._themeController = new C1.Win.C1Themes.C1ThemeController();
        this._createButton = new C1.Win.C1Input.C1Button();
        this._cancelButton = new C1.Win.C1Input.C1Button();
        this._reportGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
        this._selectAllButton = new C1.Win.C1Input.C1Button();
        this._unselectAllButton = new C1.Win.C1Input.C1Button();
        this._settingsButton = new C1.Win.C1Input.C1Button();
        this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
        this._reportList = new System.Windows.Forms.BindingSource(this.components);
        ((System.ComponentModel.ISupportInitialize)(this._themeController)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._createButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._reportGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._selectAllButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._unselectAllButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._settingsButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._reportList)).BeginInit();
        this.SuspendLayout();
        // 
        // _createButton
        // 
        resources.ApplyResources(this._createButton, "_createButton");
        this._createButton.Name = "_createButton";
        this._themeController.SetTheme(this._createButton, "Office2016White");
        this._createButton.UseVisualStyleBackColor = true;
        this._createButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this._createButton.Click += new System.EventHandler(this.ReportCreateButtonClick);
        // 
        // _cancelButton
        // 
        this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this._cancelButton, "_cancelButton");
        this._cancelButton.Name = "_cancelButton";
        this._themeController.SetTheme(this._cancelButton, "Office2016White");
        this._cancelButton.UseVisualStyleBackColor = true;
        this._cancelButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        // 
        // _reportGrid
        // 
        this._reportGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
        this._reportGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        resources.ApplyResources(this._reportGrid, "_reportGrid");
        this._reportGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
        this._reportGrid.ExtendLastCol = true;
        this._reportGrid.Name = "_reportGrid";
        this._reportGrid.Rows.Count = 0;
        this._reportGrid.Rows.DefaultSize = 22;
        this._reportGrid.Rows.Fixed = 0;
        this._reportGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
        this._reportGrid.StyleInfo = resources.GetString("_reportGrid.StyleInfo");
        this._themeController.SetTheme(this._reportGrid, "Office2016White");
        // 
        // _selectAllButton
        // 
        resources.ApplyResources(this._selectAllButton, "_selectAllButton");
        this._selectAllButton.Name = "_selectAllButton";
        this._themeController.SetTheme(this._selectAllButton, "Office2016White");
        this._selectAllButton.UseVisualStyleBackColor = true;
        this._selectAllButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this._selectAllButton.Click += new System.EventHandler(this.AllSelectButtonClick);
        // 
        // _unselectAllButton
        // 
        resources.ApplyResources(this._unselectAllButton, "_unselectAllButton");
        this._unselectAllButton.Name = "_unselectAllButton";
        this._themeController.SetTheme(this._unselectAllButton, "Office2016White");
        this._unselectAllButton.UseVisualStyleBackColor = true;
        this._unselectAllButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this._unselectAllButton.Click += new System.EventHandler(this.AllUnselectButtonClick);
        // 
        // _settingsButton
        // 
        resources.ApplyResources(this._settingsButton, "_settingsButton");
        this._settingsButton.Name = "_settingsButton";
        this._themeController.SetTheme(this._settingsButton, "Office2016White");
        this._settingsButton.UseVisualStyleBackColor = true;
        this._settingsButton.Click += new System.EventHandler(this.ReportSettingsButtonClick);
        // 
        // ReportForm
        // 
        this.AcceptButton = this._createButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this._cancelButton;
        this.Controls.Add(this._settingsButton);
        this.Controls.Add(this._unselectAllButton);
        this.Controls.Add(this._selectAllButton);
        this.Controls.Add(this._reportGrid);
        this.Controls.Add(this._createButton);
        this.Controls.Add(this._cancelButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ReportForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this._themeController.SetTheme(this, "Office2016White");
        ((System.ComponentModel.ISupportInitialize)(this._themeController)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._createButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._reportGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._selectAllButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._unselectAllButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._settingsButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._reportList)).EndInit();
        this.ResumeLayout(false);
    }

    private C1.Win.C1Themes.C1ThemeController _themeController;
    private C1.Win.C1Input.C1Button _createButton;
    private C1.Win.C1Input.C1Button _cancelButton;
    private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
    private C1.Win.C1FlexGrid.C1FlexGrid _reportGrid;
    private C1.Win.C1Input.C1Button _selectAllButton;
    private C1.Win.C1Input.C1Button _unselectAllButton;
    private System.Windows.Forms.BindingSource _reportList;
    private C1.Win.C1Input.C1Button _settingsButton;
}
