/// <summary>
/// The other half of ControlPanelForm: its hide command.
/// </summary>
internal partial class ControlPanelForm
{
    /// <summary>
    /// Hides the panel the way a user close does: the instance stays for the next show, and the
    /// owners learn of it through the notification and CloseRequested.
    /// </summary>
    private void c1Command_hidePanel_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        Hide();
        AppState2.RaiseNotified(this, AppEvent.ControlPanelClosed, null);
        CloseRequested?.Invoke(this, System.EventArgs.Empty);
    }
}
