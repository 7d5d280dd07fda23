/*
 * Shows the open document's segments in a grid and gives a toolbar to move, delete, clear, sort,
 * open and save them. It listens to AppState2.Notified and reacts by event type: it binds the grid
 * on document open, empties it on close, refreshes it, updates command states from the segment
 * count and moves the selected row to the tracker's index. Row changes the user makes are written
 * back to the tracker and sent out again as a Focus notification. Setting grid.Tag to this marks
 * changes made by code, and the row-change handler ignores them, so they do not loop back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalriZo.Properties;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Themes;
using ToolBarEx = ScalableToolBar;

internal sealed partial class CellGridView : UserControl, IPanelHost
{
    public CellGridView()
    {
        // The tracker is read once, before the designer setup runs. All later selection and
        // command handlers use this reference.
        controller = AppState2.Tracker;
        InitializeComponent();

        // 初回設定：タイトルを保持する
        titleCaption = titlePanel.Caption;

        // 初回設定：フォーカスセルのカラーを取得する
        detailPanel.SetColors ( grid.Styles[CellStyleEnum.Focus].ForeColor, grid.Styles[CellStyleEnum.Focus].BackColor );

        // Every branch of m_onEventMgrStateChanged runs from this app-wide subscription.
        // OnCheckAdjustment is hooked only when a tracker exists.
        AppState2.Notified += m_onEventMgrStateChanged;
        if ( controller != null ) controller.OnCheckAdjustment += m_onCatalogChanged;
    }

    #region 公開アクセサ

    TitlePanel IPanelHost.PanelTitle
    {
        get { return titlePanel; }
    }

    #endregion


    // 属性変更の処理
    private void m_onEventMgrStateChanged ( object sender, ValueChangedEventArgs e )
    {
        // e.Value is cast to bool for EvtVisible and AddEvtSel, so senders of those events must
        // pass a bool.
        AppEvent type = e.Source;

        if ( type == AppEvent.Startup )
        {
            toolBar.Visible = false;
        }
        else if ( type == AppEvent.DocOpened )
        {
            _m_changeEventCatalog();
        }
        else if ( type == AppEvent.DocClosed )
        {
            m_clearEventCatalog();
        }
        else if ( type == AppEvent.EvtVisible )
        {
            // The cell-checked handler raises EvtVisible with false, which does no rebinding here.
            // Delete, clear, sort and open raise it with true, which resets the bindings.
            m_refreshEventCatalog ( (bool)e.Value );
        }
        else if ( type == AppEvent.Focus )
        {
            m_onFocusedCandidateChanged();
        }
        else if ( type == AppEvent.EvtNm )
        {
            m_refreshEventCatalog ( true );
        }
        else if ( type == AppEvent.EvtCount )
        {
            _m_setFunctionControlState();
        }
        else if ( type == AppEvent.EvtSel )
        {
            m_onEvtsSelected ( false );
        }
        else if ( type == AppEvent.AddEvtSel )
        {
            m_onEvtsSelected ( (bool)e.Value );
        }
    }

    // 表示項目の変更を通知
    private void m_onCatalogChanged ( object sender, DataEventArgs<bool> e )
    {
        // The bool payload is not read; every adjustment relabels the detail panel.
        detailPanel.UpdateLabels();
    }

    // カタログの内容をリストに反映する
    private void _m_changeEventCatalog()
    {
        SegmentList segments = AppState2.Locale.Segments;

        // リスト情報の更新
        dataSource.DataSource = segments.Items;
        // Column settings are applied after binding, because binding builds the grid's columns.
        grid.DataSource = dataSource;
        grid.Cols[0].Width = 40;
        grid.Cols[1].TextAlign = TextAlignEnum.CenterCenter;

        // The clear command's click runs the sort, so it needs at least two segments. The edit
        // command's click runs clear-all, so it needs at least one. With one segment, edit is on
        // and clear is off.
        clearCommand.Enabled = segments.Count > 1;
        editCommand.Enabled = segments.Count > 0;
    }

    // リストを空にする
    private void m_clearEventCatalog()
    {
        dataSource.DataSource = null;
        grid.DataSource = null;
        // With no data source, the row count is also set to zero so that no old rows stay visible.
        grid.Rows.Count = 0;
    }

    // リストの表示を更新する
    private void m_refreshEventCatalog ( bool refresh )
    {
        if ( refresh )
        {
            // 選択変更の通知を抑止して更新する
            grid.Tag = this;
            dataSource.ResetBindings ( false );
            grid.Tag = null;
        }
    }

    // 項目数に応じてコマンドの有効状態を更新する
    private void _m_setFunctionControlState()
    {
        // Runs on EvtCount and keeps the same count rules used when the catalog is bound.
        SegmentList segments = AppState2.Locale.Segments;

        clearCommand.Enabled = segments.Count > 1;
        editCommand.Enabled = segments.Count > 0;
    }

    // 選択中の候補をリストの選択行に反映する
    private void m_onFocusedCandidateChanged()
    {
        int index = controller.SelectedIndex;

        // An index of -1 leaves the grid row unchanged. Column 1 is used because the
        // BeforeRowColChange handler refuses column 0.
        if ( grid.Row != index && index >= 0 )
        {
            grid.Tag = this;
            grid.Row = index;
            grid.Col = 1;
            grid.Tag = null;
        }

        // The collapse command runs m_onLinkEvtUp and addRow runs the delete, so both are usable
        // only while some item is selected.
        collapseCommand.Enabled = addRowCommand.Enabled = index >= 0;
    }

    // 先頭列は選択させない
    private void m_onCatalogGrid_BeforeRowColChange ( object sender, RangeEventArgs e )
    {
        CellRange range = e.NewRange;

        if ( range.LeftCol == 0 )
        {
            // Cancelling any range that starts at column 0 keeps the focus on column 1 or later.
            e.Cancel = true;
        }
    }

    // リストで選択された属性項目、候補を表示部に通知する
    private void m_onCatalogGrid_RowColChange ( object sender, EventArgs e )
    {
        // Nothing is written back while the detail panel is shown, while the Tag marker is set, or
        // below Editing mode.
        if ( detailPanel.Visible ) return;

        // リスト属性イベントの通知を抑止中の場合はスキップ
        if ( grid.Tag == this || AppState2.Locale.EditMode < EditMode.Editing ) return;

        // The Focus notification comes back to m_onFocusedCandidateChanged. There grid.Row already
        // equals the index, so only the command states change.
        controller.SelectedIndex = Math.Max ( grid.Row, -1 );

        // コール元に変更通知をする
        AppState2.RaiseNotified ( this, AppEvent.Focus, null );
    }

    private void m_onCatalogGrid_CellChecked ( object sender, RowColEventArgs e )
    {
        // リスト属性表示の切り替えを通知する
        if ( e.Row >= 0 )
        {
            // Only rows at 0 or above raise the notification, and its false value makes the
            // refresh skip rebinding.
            AppState2.RaiseNotified ( this, AppEvent.EvtVisible, false );
        }
    }

    // 色見本を描画する
    private void m_onCatalogGrid_OwnerDrawCell ( object sender, OwnerDrawCellEventArgs e )
    {
        int r = e.Row;

        // Example: cell bounds 0,0 100x18 become 1,1 98x16 after Inflate. The width is then set to
        // 8 and the height reduced to 15, giving a swatch of 8x15 at 1,1. The content is drawn
        // last so the text sits on top of the swatch.
        if ( r >= 0 && e.Col == 1 && AppState2.Locale.DisplaySettings != null )
        {
            e.DrawCell ( DrawCellFlags.Background | DrawCellFlags.Border );
            using ( var brush = new SolidBrush ( AppState2.Locale.DisplaySettings.GetTimelineColor ( e.Row ) ) )
            {
                var rect = e.Bounds;
                rect.Inflate ( -1, -1 );
                rect.Width = 8;
                rect.Height--;
                e.Graphics.FillRectangle ( brush, rect );
            }
            e.DrawCell ( DrawCellFlags.Content );
        }
    }

    // 新しい項目の編集を始める
    private void m_onLinkEvtDown ( object sender, ClickEventArgs e )
    {
        // Reached from the expand command; the collapse command passes false instead.
        controller.AddSelectShift ( true );
    }

    // 選択中の項目の編集を始める
    private void m_onLinkEvtUp ( object sender, ClickEventArgs e )
    {
        controller.AddSelectShift ( false );
    }

    // 選択行の項目を削除する
    private void m_onLinkEvtDelete ( object sender, ClickEventArgs e )
    {
        // Every toolbar action first calls Hide(false). Rows.Fixed is 0 and the grid is bound to
        // segments.Items, so the grid row is the segment index.
        controller.Hide ( false );

        if ( grid.Row < 0 ) return;
        if ( !MessageHelper.Confirm ( Resources.gmh ) ) return;

        // EvtVisible then rebinds the list, and EvtCount updates the command states for the new
        // count.
        AppState2.Locale.Segments.RemoveSegment ( grid.Row );
        AppState2.RaiseNotified ( this, AppEvent.EvtVisible, true );
        AppState2.RaiseNotified ( this, AppEvent.EvtCount, true );

        // 状態を再描画する
        this.m_onCatalogGrid_RowColChange ( null, null );
    }

    // 全項目を削除する
    private void m_onLinkEvtClear ( object sender, ClickEventArgs e )
    {
        controller.Hide ( false );

        if ( !MessageHelper.Confirm ( Resources.gmj ) ) return;

        AppState2.Locale.Segments.ClearSegments();
        AppState2.RaiseNotified ( this, AppEvent.EvtVisible, true );
        AppState2.RaiseNotified ( this, AppEvent.EvtCount, true );

        // 状態を再描画する
        this.m_onCatalogGrid_RowColChange ( null, null );
    }

    // 開始位置順に並べ替える
    private void m_onLinkEvtSort ( object sender, ClickEventArgs e )
    {
        controller.Hide ( false );

        if ( !MessageHelper.Confirm ( Resources.gmi ) ) return;

        // Sorting leaves the count unchanged, so no EvtCount is raised.
        AppState2.Locale.Segments.SortByStart();
        AppState2.RaiseNotified ( this, AppEvent.EvtVisible, true );

        // 状態を再描画する
        this.m_onCatalogGrid_RowColChange ( null, null );
    }

    // ファイル操作でファイルを開く
    private void m_onLinkOpen ( object sender, ClickEventArgs e )
    {
        controller.Hide ( false );

        // ダイアログで操作する
        using ( var dlg = new OpenFileDialog() )
        {
            dlg.Filter = Resources.gpa + ResourceStrings.GetString ( 32839 ) + Resources.goz;
            if ( dlg.ShowDialog ( this ) != DialogResult.OK )
            {
                return;
            }

            string path = dlg.FileName;
            // When the upper-cased extension matches the resource string, the path opened is a
            // fixed-name entry inside a folder formed from the chosen path plus a suffix.
            if ( Path.GetExtension ( path ).ToUpperInvariant() == ResourceStrings.GetString ( 48754 ) )
            {
                path = Path.Combine ( path + ResourceStrings.GetString ( 39009 ), ResourceStrings.GetString ( 48716 ) );
            }

            try
            {
                // An exception from opening, rebinding or the notifications is shown with its
                // message. The success notifications after the failing step are then not raised.
                AppState2.Locale.Open ( path );
                _m_changeEventCatalog();
                AppState2.RaiseNotified ( this, AppEvent.EvtVisible, true );
                AppState2.RaiseNotified ( this, AppEvent.EvtCount, true );
            }
            catch ( Exception ex )
            {
                MessageHelper.mbShowErr ( Resources.ghh, ex.Message );
            }
        }
    }

    // ファイル操作でファイル保存する
    private void m_onLinkSave ( object sender, ClickEventArgs e )
    {
        controller.Hide ( false );

        using ( var dlg = new SaveFileDialog() )
        {
            dlg.Filter = Resources.gpa;
            dlg.DefaultExt = ResourceStrings.GetString ( 48735 );
            // This dialog is owned by the main form, while the open dialog is owned by this
            // control. The info message is shown only after SaveAs returns.
            if ( dlg.ShowDialog ( AppState2.MainForm ) != DialogResult.OK )
            {
                return;
            }
            try
            {
                AppState2.Locale.SaveAs ( dlg.FileName );
                MessageHelper.miShowInfo ( Resources.gnx );
            }
            catch ( Exception ex )
            {
                MessageHelper.mbShowErr ( Resources.ghh, ex.Message );
            }
        }
    }

    protected override void Dispose ( bool disposing )
    {
        if ( disposing && components != null )
        {
            components.Dispose();
        }
        base.Dispose ( disposing );
    }

    /// <summary>
    /// Command clicks are wired across their names: expand goes to m_onLinkEvtDown, collapse to
    /// m_onLinkEvtUp, addRow to delete, edit to clear-all and clear to sort. Open and save sit in
    /// viewMenu. Controls added later dock first, so titlePanel is topmost, then detailPanel, then
    /// the toolbar, and the grid fills the rest.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager ( typeof ( CellGridView ) );
        this.themeController = new C1ThemeController();
        this.toolBar = new ToolBarEx();
        this.commandHolder = new C1CommandHolder();
        this.expandCommand = new C1Command();
        this.collapseCommand = new C1Command();
        this.addRowCommand = new C1Command();
        this.editCommand = new C1Command();
        this.clearCommand = new C1Command();
        this.viewMenu = new C1CommandMenu();
        this.viewMenuLink = new C1CommandLink();
        this.openFileCommand = new C1Command();
        this.saveLink = new C1CommandLink();
        this.saveFileCommand = new C1Command();
        this.expandLink = new C1CommandLink();
        this.collapseLink = new C1CommandLink();
        this.addLink = new C1CommandLink();
        this.editLink = new C1CommandLink();
        this.clearLink = new C1CommandLink();
        this.viewLink = new C1CommandLink();
        this.grid = new C1FlexGrid();
        this.titlePanel = new TitlePanel();
        this.detailPanel = new ActionBarControl();
        this.dataSource = new BindingSource ( this.components );
        ( (ISupportInitialize)( this.themeController ) ).BeginInit();
        ( (ISupportInitialize)( this.commandHolder ) ).BeginInit();
        ( (ISupportInitialize)( this.grid ) ).BeginInit();
        ( (ISupportInitialize)( this.dataSource ) ).BeginInit();
        this.SuspendLayout();
        //
        // toolBar
        //
        resources.ApplyResources ( this.toolBar, ResourceStrings.GetString ( 39203 ) );
        this.toolBar.CommandHolder = this.commandHolder;
        this.toolBar.CommandLinks.AddRange ( new C1CommandLink[] {
            this.expandLink,
            this.collapseLink,
            this.addLink,
            this.editLink,
            this.clearLink,
            this.viewLink } );
        this.toolBar.MinButtonSize = 26;
        this.toolBar.Movable = false;
        this.toolBar.Name = ResourceStrings.GetString ( 39203 );
        this.toolBar.Dock = DockStyle.Top;
        this.toolBar.Flat = true;
        this.themeController.SetTheme ( this.toolBar, ResourceStrings.GetString ( 33035 ) );
        this.toolBar.VisualStyle = VisualStyle.Office2007Blue;
        this.toolBar.VisualStyleBase = VisualStyle.Office2007Blue;
        //
        // commandHolder
        //
        this.commandHolder.Commands.Add ( this.expandCommand );
        this.commandHolder.Commands.Add ( this.collapseCommand );
        this.commandHolder.Commands.Add ( this.addRowCommand );
        this.commandHolder.Commands.Add ( this.editCommand );
        this.commandHolder.Commands.Add ( this.clearCommand );
        this.commandHolder.Commands.Add ( this.viewMenu );
        this.commandHolder.Commands.Add ( this.openFileCommand );
        this.commandHolder.Commands.Add ( this.saveFileCommand );
        this.commandHolder.Owner = this;
        this.commandHolder.UIStrings.Content = (string[])resources.GetObject ( ResourceStrings.GetString ( 41416 ) );
        //
        // expandCommand
        //
        resources.ApplyResources ( this.expandCommand, ResourceStrings.GetString ( 48728 ) );
        this.expandCommand.Image = Resources.ghe;
        this.expandCommand.Name = ResourceStrings.GetString ( 48728 );
        this.expandCommand.Click += new ClickEventHandler ( this.m_onLinkEvtDown );
        //
        // collapseCommand
        //
        resources.ApplyResources ( this.collapseCommand, ResourceStrings.GetString ( 48723 ) );
        this.collapseCommand.Image = Resources.gjd;
        this.collapseCommand.Name = ResourceStrings.GetString ( 48723 );
        this.collapseCommand.Click += new ClickEventHandler ( this.m_onLinkEvtUp );
        //
        // addRowCommand
        //
        resources.ApplyResources ( this.addRowCommand, ResourceStrings.GetString ( 48683 ) );
        this.addRowCommand.Image = Resources.gni;
        this.addRowCommand.Name = ResourceStrings.GetString ( 48683 );
        this.addRowCommand.Click += new ClickEventHandler ( this.m_onLinkEvtDelete );
        //
        // editCommand
        //
        resources.ApplyResources ( this.editCommand, ResourceStrings.GetString ( 48673 ) );
        this.editCommand.Image = Resources.gnj;
        this.editCommand.Name = ResourceStrings.GetString ( 48673 );
        this.editCommand.Click += new ClickEventHandler ( this.m_onLinkEvtClear );
        //
        // clearCommand
        //
        resources.ApplyResources ( this.clearCommand, ResourceStrings.GetString ( 48690 ) );
        this.clearCommand.Image = Resources.goq;
        this.clearCommand.Name = ResourceStrings.GetString ( 48690 );
        this.clearCommand.Click += new ClickEventHandler ( this.m_onLinkEvtSort );
        //
        // viewMenu
        //
        resources.ApplyResources ( this.viewMenu, ResourceStrings.GetString ( 48650 ) );
        this.viewMenu.CommandLinks.AddRange ( new C1CommandLink[] {
            this.viewMenuLink,
            this.saveLink } );
        this.viewMenu.HideNonRecentLinks = false;
        this.viewMenu.Image = Resources.gks;
        this.viewMenu.Name = ResourceStrings.GetString ( 48650 );
        this.viewMenu.ShowToolTips = true;
        this.themeController.SetTheme ( this.viewMenu, ResourceStrings.GetString ( 33035 ) );
        //
        // viewMenuLink
        //
        this.viewMenuLink.Command = this.openFileCommand;
        //
        // openFileCommand
        //
        resources.ApplyResources ( this.openFileCommand, ResourceStrings.GetString ( 42048 ) );
        this.openFileCommand.Name = ResourceStrings.GetString ( 42048 );
        this.openFileCommand.Click += new ClickEventHandler ( this.m_onLinkOpen );
        //
        // saveLink
        //
        this.saveLink.Command = this.saveFileCommand;
        this.saveLink.SortOrder = 1;
        //
        // saveFileCommand
        //
        resources.ApplyResources ( this.saveFileCommand, ResourceStrings.GetString ( 42070 ) );
        this.saveFileCommand.Name = ResourceStrings.GetString ( 42070 );
        this.saveFileCommand.Click += new ClickEventHandler ( this.m_onLinkSave );
        //
        // expandLink
        //
        this.expandLink.ButtonLook = ButtonLookFlags.Text | ButtonLookFlags.Image;
        this.expandLink.Command = this.expandCommand;
        //
        // collapseLink
        //
        this.collapseLink.ButtonLook = ButtonLookFlags.Text | ButtonLookFlags.Image;
        this.collapseLink.Command = this.collapseCommand;
        this.collapseLink.SortOrder = 1;
        //
        // addLink
        //
        this.addLink.Command = this.addRowCommand;
        this.addLink.SortOrder = 2;
        //
        // editLink
        //
        this.editLink.Command = this.editCommand;
        this.editLink.SortOrder = 3;
        //
        // clearLink
        //
        this.clearLink.Command = this.clearCommand;
        this.clearLink.SortOrder = 4;
        //
        // viewLink
        //
        this.viewLink.Command = this.viewMenu;
        this.viewLink.SortOrder = 5;
        //
        // grid
        //
        resources.ApplyResources ( this.grid, ResourceStrings.GetString ( 33042 ) );
        this.grid.AllowResizing = AllowResizingEnum.None;
        this.grid.AllowSorting = AllowSortingEnum.None;
        this.grid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
        this.grid.DrawMode = DrawModeEnum.OwnerDraw;
        this.grid.ExtendLastCol = true;
        this.grid.Name = ResourceStrings.GetString ( 33042 );
        this.grid.Dock = DockStyle.Fill;
        this.grid.Rows.Count = 0;
        this.grid.Rows.DefaultSize = 18;
        this.grid.Rows.Fixed = 0;
        this.grid.SelectionMode = SelectionModeEnum.Row;
        this.themeController.SetTheme ( this.grid, ResourceStrings.GetString ( 33035 ) );
        this.grid.BeforeRowColChange += new RangeEventHandler ( this.m_onCatalogGrid_BeforeRowColChange );
        this.grid.RowColChange += new EventHandler ( this.m_onCatalogGrid_RowColChange );
        this.grid.CellChecked += new RowColEventHandler ( this.m_onCatalogGrid_CellChecked );
        this.grid.OwnerDrawCell += new OwnerDrawCellEventHandler ( this.m_onCatalogGrid_OwnerDrawCell );
        //
        // titlePanel
        //
        resources.ApplyResources ( this.titlePanel, ResourceStrings.GetString ( 48865 ) );
        this.titlePanel.Name = ResourceStrings.GetString ( 48865 );
        this.themeController.SetTheme ( this.titlePanel, ResourceStrings.GetString ( 33035 ) );
        //
        // detailPanel
        //
        resources.ApplyResources ( this.detailPanel, ResourceStrings.GetString ( 48642 ) );
        this.detailPanel.Name = ResourceStrings.GetString ( 48642 );
        this.detailPanel.Dock = DockStyle.Top;
        this.detailPanel.Visible = false;
        this.themeController.SetTheme ( this.detailPanel, ResourceStrings.GetString ( 33035 ) );
        //
        // CellGridView
        //
        resources.ApplyResources ( this, ResourceStrings.GetString ( 32976 ) );
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add ( this.grid );
        this.Controls.Add ( this.toolBar );
        this.Controls.Add ( this.detailPanel );
        this.Controls.Add ( this.titlePanel );
        this.Name = ResourceStrings.GetString ( 48669 );
        this.themeController.SetTheme ( this, ResourceStrings.GetString ( 33035 ) );
        ( (ISupportInitialize)( this.themeController ) ).EndInit();
        ( (ISupportInitialize)( this.commandHolder ) ).EndInit();
        ( (ISupportInitialize)( this.grid ) ).EndInit();
        ( (ISupportInitialize)( this.dataSource ) ).EndInit();
        this.ResumeLayout ( false );
    }

    /// <summary>
    /// Holds the title panel's caption as the designer set it, saved by the constructor.
    /// </summary>
    private string titleCaption;
    private AppState controller;
    private IContainer components;
    private TitlePanel titlePanel;
    private C1ThemeController themeController;
    private ActionBarControl detailPanel;
    private ToolBarEx toolBar;
    private C1CommandHolder commandHolder;
    private C1FlexGrid grid;
    private C1Command expandCommand;
    private C1Command collapseCommand;
    private C1Command addRowCommand;
    private C1Command clearCommand;
    private C1CommandLink expandLink;
    private C1CommandLink collapseLink;
    private C1CommandLink addLink;
    private C1CommandLink clearLink;
    private BindingSource dataSource;
    private C1CommandMenu viewMenu;
    private C1CommandLink viewMenuLink;
    private C1Command openFileCommand;
    private C1CommandLink saveLink;
    private C1Command saveFileCommand;
    private C1CommandLink viewLink;
    private C1Command editCommand;
    private C1CommandLink editLink;
}
