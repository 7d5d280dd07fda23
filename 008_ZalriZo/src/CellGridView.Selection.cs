/// <summary>
/// The other half of CellGridView: the switch between the list's own tools and the detail panel
/// that shows the start and end of the segment being edited.
/// </summary>
internal sealed partial class CellGridView
{
    /// <summary>
    /// EvtSel (false) brings the list with its tool bar back; AddEvtSel passes true while a
    /// segment is being edited, which shows the detail panel with its start and end.
    /// </summary>
    private void m_onEvtsSelected ( bool editing )
    {
        toolBar.Visible = true;
        detailPanel.Visible = editing;
        if ( editing ) detailPanel.UpdateLabels();
    }
}
