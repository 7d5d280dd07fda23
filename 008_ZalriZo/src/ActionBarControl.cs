/*
 * Shows a toolbar with two commands above a table of labels, two of which display the start and
 * end times of the tracker's selected range. Clicking either time label switches the tracker's
 * mode, and the toolbar commands forward to the tracker's adjustment and hide calls. UpdateLabels
 * highlights whichever end the current mode makes active, using the colors stored by SetColors, so
 * SetColors should run before UpdateLabels is first called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Command;
using C1.Win.C1Themes;

#pragma warning disable 1591

internal class ActionBarControl : UserControl
{
    /// <summary>
    /// Colors for a label whose end of the range is active; until SetColors runs they hold
    /// default(Color).
    /// </summary>
    private Color _activeForeColor;
    private Color _activeBackColor;

    #region Components

    private IContainer components = null;

    private C1ThemeController _themeController1;
    private C1ToolBar _c1ToolbarView;
    private C1CommandHolder _c1CommandHolder1;
    private TableLayoutPanel tableLayoutPanel4;
    private Label labelDataTable;
    private Label labelVisualize;
    private Label labelModeView;
    private Label labelModeTable;
    private C1CommandLink _c1CommandLinkView;
    private C1.Win.C1Command.C1Command _c1CommandView;
    private C1.Win.C1Command.C1Command _c1CommandTable;
    private C1CommandLink _c1CommandLinkTable;

    #endregion

    public ActionBarControl()
    {
        // This call is required by the Windows Form Designer.
        InitializeComponent();
    }

    internal void SetColors(Color activeForeColor, Color activeBackColor)
    {
        _activeForeColor = activeForeColor;
        _activeBackColor = activeBackColor;
    }

    /// <summary>
    /// Mode and range are read fresh from the tracker on every call. Mode Both highlights both
    /// labels. For example, mode Stop gives labelModeTable the active colors and returns
    /// labelModeView to this control's own ForeColor and BackColor.
    /// </summary>
    internal void UpdateLabels()
    {
        AppState.AppMode mode = AppState2.Tracker.Mode;
        bool startActive = mode == AppState.AppMode.Start || mode == AppState.AppMode.Both;
        bool endActive = mode == AppState.AppMode.Stop || mode == AppState.AppMode.Both;
        SegmentRange range = AppState2.Tracker.m_SelectedData;

        labelModeView.Text = FileTimeHelper.FormatFileTimeCustom(range.StartTicks);
        labelModeView.ForeColor = startActive ? _activeForeColor : ForeColor;
        labelModeView.BackColor = startActive ? _activeBackColor : BackColor;
        // Control.Update repaints the invalidated label immediately instead of waiting for the
        // next paint message.
        labelModeView.Update();

        labelModeTable.Text = FileTimeHelper.FormatFileTimeCustom(range.EndTicks);
        labelModeTable.ForeColor = endActive ? _activeForeColor : ForeColor;
        labelModeTable.BackColor = endActive ? _activeBackColor : BackColor;
        labelModeTable.Update();
    }

    private void labelModeView_Click(object sender, EventArgs e)
    {
        AppState2.Tracker.SetMode(AppState.AppMode.Start);
    }

    private void labelModeTable_Click(object sender, EventArgs e)
    {
        AppState2.Tracker.SetMode(AppState.AppMode.Stop);
    }

    /// <summary>
    /// Wired to the command named View, which applies the tracker's adjustment.
    /// </summary>
    private void _c1Command_Click(object sender, ClickEventArgs e)
    {
        AppState2.Tracker.ApplyAdjustment();
    }

    private void _c1CommandTable_Click(object sender, ClickEventArgs e)
    {
        // Wired to the command named Table.
        AppState2.Tracker.Hide(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionBarControl));
        this._themeController1 = new C1.Win.C1Themes.C1ThemeController();
        this._c1ToolbarView = new C1.Win.C1Command.C1ToolBar();
        this._c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
        this._c1CommandView = new C1.Win.C1Command.C1Command();
        this._c1CommandTable = new C1.Win.C1Command.C1Command();
        this._c1CommandLinkView = new C1.Win.C1Command.C1CommandLink();
        this._c1CommandLinkTable = new C1.Win.C1Command.C1CommandLink();
        this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
        this.labelDataTable = new System.Windows.Forms.Label();
        this.labelModeView = new System.Windows.Forms.Label();
        this.labelModeTable = new System.Windows.Forms.Label();
        this.labelVisualize = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this._themeController1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._c1CommandHolder1)).BeginInit();
        this.tableLayoutPanel4.SuspendLayout();
        this.SuspendLayout();
        // 
        // _c1ToolbarView
        // 
        resources.ApplyResources(this._c1ToolbarView, "_c1ToolbarView");
        this._c1ToolbarView.CommandHolder = this._c1CommandHolder1;
        this._c1ToolbarView.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
        this._c1CommandLinkView,
        this._c1CommandLinkTable});
        this._c1ToolbarView.Movable = false;
        this._c1ToolbarView.Name = "_c1ToolbarView";
        this._c1ToolbarView.Dock = System.Windows.Forms.DockStyle.Top;
        this._themeController1.SetTheme(this._c1ToolbarView, "(default)");
        this._c1ToolbarView.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
        this._c1ToolbarView.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
        // 
        // _c1CommandHolder1
        // 
        this._c1CommandHolder1.Commands.Add(this._c1CommandView);
        this._c1CommandHolder1.Commands.Add(this._c1CommandTable);
        this._c1CommandHolder1.Owner = this;
        this._c1CommandHolder1.UIStrings.Content = ((string[])(resources.GetObject("_c1CommandHolder1.UIStrings.Content")));
        // 
        // _c1CommandView
        // 
        resources.ApplyResources(this._c1CommandView, "_c1CommandView");
        this._c1CommandView.Image = global::ZalriZo.Properties.Resources.viewIcon;
        this._c1CommandView.Name = "_c1CommandView";
        this._c1CommandView.Click += new C1.Win.C1Command.ClickEventHandler(this._c1Command_Click);
        // 
        // _c1CommandTable
        // 
        resources.ApplyResources(this._c1CommandTable, "_c1CommandTable");
        this._c1CommandTable.Image = global::ZalriZo.Properties.Resources.tableIcon;
        this._c1CommandTable.Name = "_c1CommandTable";
        this._c1CommandTable.Click += new C1.Win.C1Command.ClickEventHandler(this._c1CommandTable_Click);
        // 
        // _c1CommandLinkView
        // 
        this._c1CommandLinkView.ButtonLook = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
        this._c1CommandLinkView.Command = this._c1CommandView;
        // 
        // _c1CommandLinkTable
        // 
        this._c1CommandLinkTable.ButtonLook = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
        this._c1CommandLinkTable.Command = this._c1CommandTable;
        this._c1CommandLinkTable.SortOrder = 1;
        // 
        // tableLayoutPanel4
        // 
        resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
        this.tableLayoutPanel4.Controls.Add(this.labelDataTable, 0, 1);
        this.tableLayoutPanel4.Controls.Add(this.labelModeView, 1, 0);
        this.tableLayoutPanel4.Controls.Add(this.labelModeTable, 1, 1);
        this.tableLayoutPanel4.Controls.Add(this.labelVisualize, 0, 0);
        this.tableLayoutPanel4.Name = "tableLayoutPanel4";
        this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
        this._themeController1.SetTheme(this.tableLayoutPanel4, "(default)");
        // 
        // labelDataTable
        // 
        resources.ApplyResources(this.labelDataTable, "labelDataTable");
        this.labelDataTable.Name = "labelDataTable";
        this._themeController1.SetTheme(this.labelDataTable, "(default)");
        // 
        // labelModeView
        // 
        resources.ApplyResources(this.labelModeView, "labelModeView");
        this.labelModeView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.labelModeView.Name = "labelModeView";
        this._themeController1.SetTheme(this.labelModeView, "(default)");
        this.labelModeView.Click += new System.EventHandler(this.labelModeView_Click);
        // 
        // labelModeTable
        // 
        resources.ApplyResources(this.labelModeTable, "labelModeTable");
        this.labelModeTable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.labelModeTable.Name = "labelModeTable";
        this._themeController1.SetTheme(this.labelModeTable, "(default)");
        this.labelModeTable.Click += new System.EventHandler(this.labelModeTable_Click);
        // 
        // labelVisualize
        // 
        resources.ApplyResources(this.labelVisualize, "labelVisualize");
        this.labelVisualize.Name = "labelVisualize";
        this._themeController1.SetTheme(this.labelVisualize, "(default)");
        // 
        // ToolBarController
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.tableLayoutPanel4);
        this.Controls.Add(this._c1ToolbarView);
        this.Name = "ToolBarController";
        ((System.ComponentModel.ISupportInitialize)(this._themeController1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._c1CommandHolder1)).EndInit();
        this.tableLayoutPanel4.ResumeLayout(false);
        this.tableLayoutPanel4.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}
