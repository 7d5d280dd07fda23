/// <summary>
/// The other half of ModeToggleTool, started on the mount-offset panel: a left click takes the
/// next step (start, then end), a left click after the end ends the tool; the bar's close button
/// ends it without.
/// </summary>
partial class ModeToggleTool
{
    private readonly ControlPanelForm panel;

    private Step action;

    private ToolButtonBar buttonBar;

    internal ModeToggleTool(ControlPanelForm panel)
    {
        this.panel = panel;
    }

    protected override void OnStart()
    {
        base.OnStart();
        this.action = Step.Default;
        this.buttonBar = new ToolButtonBar(0);
        this.buttonBar.AddButton("closeButton", this.OnCloseClick);
        this.buttonBar.ShowOn(AppState2.MainForm);
    }

    protected override void OnEnd(bool isClose)
    {
        base.OnEnd(isClose);
        this.buttonBar.Dispose();
        base.m_ctrl.RedrawOverride();
    }

    protected override void OnCadLClick(object sender, CadMouseEventArgs e)
    {
        base.OnCadLClick(sender, e);
        switch (this.action)
        {
            case Step.Default:
                this.action = Step.Start;
                break;
            case Step.Start:
                this.action = Step.End;
                break;
            case Step.End:
                this.Close(true);
                return;
        }
        base.m_ctrl.RedrawOverride();
    }
}
