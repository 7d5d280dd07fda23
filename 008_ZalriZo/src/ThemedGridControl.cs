/*
 * Shows a read-only two-column grid whose first column holds twelve resource strings styled as
 * fixed cells. Any selection that starts in that column is cancelled, so only the second column
 * can be selected. The control exposes its title panel through IPanelHost, restyles the grid when
 * ThemeChanged receives a C1Theme, and opens a SystemInfoDialog from its toolbar command. The
 * constructor subscribes to AppState2.Notified, and Dispose removes that handler.
 */
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Themes;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;

sealed partial class ThemedGridControl : UserControl, IPanelHost
{
    public ThemedGridControl()
    {
        InitializeComponent();
        // Must run after InitializeComponent, which creates c1FlexGrid with zero rows; Information
        // then raises the row count to 12.
        Information();

        // The handler stays subscribed to the static AppState2.Notified until the control is
        // disposed, so the event keeps this control reachable until then.
        AppState2.Notified += OnItemSelectorEvent;

    }

    TitlePanel IPanelHost.PanelTitle
    {
        get
        {
            return this.theTitle;
        }
    }

    public void ThemeChanged(object theme)
    {
        if (theme is C1Theme c1Theme)
        {
            // Copying the Normal colors into EmptyArea, Focus and Highlight makes focused and
            // selected cells look like ordinary cells. Any other theme object leaves the styles
            // unchanged.
            c1FlexGrid.Styles.EmptyArea.BackColor = c1FlexGrid.Styles.Normal.BackColor;
            c1FlexGrid.Styles.Focus.BackColor = c1FlexGrid.Styles.Normal.BackColor;
            c1FlexGrid.Styles.Focus.ForeColor = c1FlexGrid.Styles.Normal.ForeColor;
            c1FlexGrid.Styles.Highlight.BackColor = c1FlexGrid.Styles.Normal.BackColor;
            c1FlexGrid.Styles.Highlight.ForeColor = c1FlexGrid.Styles.Normal.ForeColor;
            c1FlexGrid.Styles.Fixed.Font = c1Theme.GetFont("FlexGrid.Style:Fixed.Font");

            // Margins takes left, right, top, bottom, so cell text gets 4 pixels on the left and 1
            // pixel on the other sides.
            c1FlexGrid.Styles.Normal.Margins = new Margins(4, 1, 1, 1);
        }
    }

    private void Information()
    {
        // Indexing Cols[1] requires the grid to have at least two columns.
        c1FlexGrid.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
        c1FlexGrid.Cols[1].TextAlign = TextAlignEnum.LeftCenter;

        c1FlexGrid.Rows.Count = 12;
        c1FlexGrid[0, 0] = ZalriZo.Properties.Resources.glv;
        c1FlexGrid[1, 0] = ZalriZo.Properties.Resources.glh;
        c1FlexGrid[2, 0] = ZalriZo.Properties.Resources.glm;
        c1FlexGrid[3, 0] = ZalriZo.Properties.Resources.gma;
        c1FlexGrid[4, 0] = ZalriZo.Properties.Resources.gpe;
        c1FlexGrid[5, 0] = ZalriZo.Properties.Resources.goy;
        c1FlexGrid[6, 0] = ZalriZo.Properties.Resources.gky;
        c1FlexGrid[7, 0] = ZalriZo.Properties.Resources.gkx;
        c1FlexGrid[8, 0] = ZalriZo.Properties.Resources.glb;
        c1FlexGrid[9, 0] = ZalriZo.Properties.Resources.gla;
        c1FlexGrid[10, 0] = ZalriZo.Properties.Resources.goi;
        c1FlexGrid[11, 0] = ZalriZo.Properties.Resources.goe;
        // Sizing runs after all twelve labels are set, so the column fits the longest one.
        c1FlexGrid.AutoSizeCol(0);


        // The range covers rows 0 to 11 of column 0 and gives those cells the Fixed look, even
        // though Rows.Fixed is 0.
        CellRange fixedRange = c1FlexGrid.GetCellRange(0, 0, c1FlexGrid.Rows.Count - 1, 0);
        fixedRange.Style = c1FlexGrid.Styles.Fixed;

        // Setting Row to -1 clears the current row, so no cell starts out selected.
        c1FlexGrid.Row = -1;

    }


    private void c1FlexGrid_BeforeSelChange(object sender, RangeEventArgs e)
    {
        var newRange = e.NewRange;
        // For example, clicking the label at row 3, column 0 is cancelled and the previous
        // selection stays, while a range starting at column 1 goes through.
        if (newRange.LeftCol == 0)
        {
            e.Cancel = true;
        }
    }

    private void c1ToolBarItem_ClickSampleDataOpen(object sender, ClickEventArgs e)
    {
        // The using block disposes the dialog after the modal ShowDialog returns, with this
        // control as its owner.
        using (SystemInfoDialog infomationWindow = new SystemInfoDialog())
        {
            infomationWindow.ShowDialog(this);
        }
    }

    #region Dispose
    /// <summary> 
    /// 사용 중인 모든 리소스를 정리합니다.
    /// </summary>
    /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Removing the handler releases the static event's reference to this control; it runs
            // only on the disposing path, not during finalization.
            AppState2.Notified -= OnItemSelectorEvent;
        }
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion
}
