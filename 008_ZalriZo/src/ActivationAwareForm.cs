/*
 * Forms that derive from this class report activation changes to AppState2 as
 * FormActivationChanged: true when activated, false when deactivated.
 */
using System;
using System.Windows.Forms;

internal class ActivationAwareForm : Form {
    protected override void OnActivated(EventArgs e) {
        // The base call runs the form's own Activated handlers before AppState2 is notified.
        base.OnActivated(e);
        AppState2.RaiseNotified(this, AppEvent.FormActivationChanged, true);
    }

    protected override void OnDeactivate(EventArgs e) {
        base.OnDeactivate(e);
        AppState2.RaiseNotified(this, AppEvent.FormActivationChanged, false);
    }
}
