using C1.Win.C1Themes;

partial class ThemedGridControl
{
    /// <summary> 
    /// 필수 디자이너 변수입니다.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region 구성 요소 디자이너에서 생성한 코드

    /// <summary> 
    /// 디자이너 지원에 필요한 메서드입니다. 
    /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemedGridControl));
        this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
        this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
        this.c1Command13 = new C1.Win.C1Command.C1Command();
        this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
        this.c1FlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.theTitle = new TitlePanel();
        this.c1ThemeController1 = new C1.Win.C1Themes.C1ThemeController();
        ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
        this.SuspendLayout();
        // 
        // c1ToolBar1
        // 
        resources.ApplyResources(this.c1ToolBar1, "c1ToolBar1");
        this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
        this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
        this.c1CommandLink6});
        this.c1ToolBar1.Movable = false;
        this.c1ToolBar1.Name = "c1ToolBar1";
        this.c1ThemeController1.SetTheme(this.c1ToolBar1, "(default)");
        this.c1ToolBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
        this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
        // 
        // c1CommandHolder1
        // 
        this.c1CommandHolder1.Commands.Add(this.c1Command13);
        this.c1CommandHolder1.Owner = this;
        // 
        // c1Command13
        // 
        this.c1Command13.Image = global::ZalriZo.Properties.Resources.gnb;
        this.c1Command13.Name = "c1Command13";
        resources.ApplyResources(this.c1Command13, "c1Command13");
        this.c1Command13.Click += new C1.Win.C1Command.ClickEventHandler(this.c1ToolBarItem_ClickSampleDataOpen);
        // 
        // c1CommandLink6
        // 
        this.c1CommandLink6.ButtonLook = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
        this.c1CommandLink6.Command = this.c1Command13;
        // 
        // c1FlexGrid
        // 
        this.c1FlexGrid.AllowEditing = false;
        this.c1FlexGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
        this.c1FlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.c1FlexGrid.AutoClipboard = true;
        this.c1FlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
        resources.ApplyResources(this.c1FlexGrid, "c1FlexGrid");
        this.c1FlexGrid.ExtendLastCol = true;
        this.c1FlexGrid.Name = "c1FlexGrid";
        this.c1FlexGrid.Rows.Count = 0;
        this.c1FlexGrid.Rows.DefaultSize = 22;
        this.c1FlexGrid.Rows.Fixed = 0;
        this.c1FlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
        this.c1FlexGrid.StyleInfo = resources.GetString("c1FlexGrid.StyleInfo");
        this.c1ThemeController1.SetTheme(this.c1FlexGrid, "(default)");
        this.c1FlexGrid.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid_BeforeSelChange);
        // 
        // theTitle
        // 
        resources.ApplyResources(this.theTitle, "theTitle");
        this.theTitle.Name = "theTitle";
        this.c1ThemeController1.SetTheme(this.theTitle, "(default)");
        // 
        // ThemedGridControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.c1FlexGrid);
        this.Controls.Add(this.c1ToolBar1);
        this.Controls.Add(this.theTitle);
        this.Name = "MeasurementViewLeftPanel";
        this.c1ThemeController1.SetTheme(this, "(default)");
        ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private C1.Win.C1Command.C1ToolBar c1ToolBar1;
    private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
    private C1.Win.C1Command.C1Command c1Command13;
    private C1.Win.C1Command.C1CommandLink c1CommandLink6;
    private C1.Win.C1Themes.C1ThemeController c1ThemeController1;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid;
    private TitlePanel theTitle;
}
