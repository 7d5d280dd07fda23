/// <summary>
/// The other half of CellGridView: the switch between the list's own tools and the detail panel
/// that shows the start and end of the segment being edited.
/// </summary>
internal sealed partial class CellGridView
{
    /// <summary>
    /// EvtSel (an edit opened) passes false and AddEvtSel (an edit ended) passes whether the next
    /// new segment follows at once; the detail panel with its start and end shows while an edit is
    /// open or follows, and the list takes row clicks again once it is hidden.
    /// </summary>
    private void m_onEvtsSelected ( bool continuing )
    {
        toolBar.Visible = true;
        detailPanel.Visible = continuing || controller.Visible;
        if ( detailPanel.Visible ) detailPanel.UpdateLabels();
    }
}
