/*
 * Treats a right-click as one step back through a three-state action, and closes the tool from the
 * first state. The control is redrawn after every right-click and whenever the mouse leaves.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

partial class ModeToggleTool : CadToolBase
{
    protected override void OnCadRClick(object sender, global::CadMouseEventArgs e)
    {
        base.OnCadRClick(sender, e);
        // End returns to Start and Start returns to Default, while Default closes the tool; any
        // other value only redraws.
        switch (this.action)
        {
            case Step.Default:
                this.Close(false);
                break;
            case Step.Start:
                this.action = Step.Default;
                break;
            case Step.End:
                this.action = Step.Start;
                break;
        }
        base.m_ctrl.RedrawOverride();
    }
    protected override void OnMouseLeave(object sender, global::System.EventArgs e)
    {
        base.OnMouseLeave(sender, e);
        base.m_ctrl.RedrawOverride();
    }
    void OnCloseClick(object sender, EventArgs e)
    {
        this.Close(false);
    }
}
