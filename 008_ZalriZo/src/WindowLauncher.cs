/*
 * Opens a MainForm2 window owned by the main form when the tool starts, and closes the tool with
 * true when that window raises CloseRequested. When the tool ends, the window's data is saved, the
 * window is disposed and the control is redrawn.
 */
using System;
using System.Windows.Forms;

partial class WindowLauncher : CadToolBase
{
    protected override void OnStart()
    {
        base.OnStart();
        form = new MainForm2(base.m_ctrl);
        form.Show(AppState2.MainForm);
        form.CloseRequested += this.OnCloseRequested;
    }

    protected override void OnEnd(bool isExit)
    {
        base.OnEnd(isExit);
        // Saving comes before Dispose, because the form's data must be written while the form
        // still exists.
        form.SaveToDataFile();
        form.Dispose();
        form = null;
        base.m_ctrl.RedrawOverride();
    }
    void OnCloseRequested(object sender, EventArgs e)
    {
        this.Close(true);
    }
}
