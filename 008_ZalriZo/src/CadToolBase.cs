using System;
using System.Windows.Forms;

/// <summary>
/// A mouse tool on the view, run through TelneTo's command protocol (Scene2 on a CommandStack):
/// CadHost starts it on its view, it gets the view's left and right clicks, left double-clicks,
/// moves and leave, answers the host's messages (keys) through OnMessage, and ends itself with
/// Close. OnEnd tells whether it ended with its result (true) or was cancelled (false).
/// </summary>
internal abstract class CadToolBase : Scene2
{
	/// <summary>
	/// The view the tool works on, under both names the tools use.
	/// </summary>
	protected IRedrawable m_ctrl;

	private bool endResult;

	protected IRedrawable View => m_ctrl;

	internal void Attach(CadHost host)
	{
		CommandManager = host;
		m_ctrl = host.Viewport;
	}

	protected override void OnStart()
	{
		endResult = false;
		m_ctrl.MouseClick += View_MouseClick;
		m_ctrl.MouseDoubleClick += View_MouseDoubleClick;
		m_ctrl.MouseMove += View_MouseMove;
		m_ctrl.MouseLeave += View_MouseLeave;
	}

	protected override void OnExit()
	{
		m_ctrl.MouseClick -= View_MouseClick;
		m_ctrl.MouseDoubleClick -= View_MouseDoubleClick;
		m_ctrl.MouseMove -= View_MouseMove;
		m_ctrl.MouseLeave -= View_MouseLeave;
		OnEnd(endResult);
	}

	protected virtual void OnEnd(bool isClose)
	{
	}

	/// <summary>
	/// Ends the tool: isClose true keeps what it made, false drops it.
	/// </summary>
	protected void Close(bool isClose)
	{
		if (!IsRunning)
		{
			return;
		}
		endResult = isClose;
		((CadHost)CommandManager).EndTool(this);
	}

	protected virtual void OnCadLClick(object sender, CadMouseEventArgs e)
	{
	}

	protected virtual void OnCadRClick(object sender, CadMouseEventArgs e)
	{
	}

	protected virtual void OnCadLDoubleClick(object sender, CadMouseEventArgs e)
	{
	}

	protected virtual void OnMouseMove(object sender, CadMouseEventArgs e)
	{
	}

	protected virtual void OnMouseLeave(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// True when the tool used the message (for a key: the key is consumed).
	/// </summary>
	protected new virtual bool OnMessage(string messageName, object param)
	{
		return false;
	}

	public override object SendMessage(string messageName, object param)
	{
		return OnMessage(messageName, param);
	}

	private void View_MouseClick(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			OnCadLClick(sender, new CadMouseEventArgs(e));
		}
		else if (e.Button == MouseButtons.Right)
		{
			OnCadRClick(sender, new CadMouseEventArgs(e));
		}
	}

	private void View_MouseDoubleClick(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			OnCadLDoubleClick(sender, new CadMouseEventArgs(e));
		}
	}

	private void View_MouseMove(object sender, MouseEventArgs e)
	{
		OnMouseMove(sender, new CadMouseEventArgs(e));
	}

	private void View_MouseLeave(object sender, EventArgs e)
	{
		OnMouseLeave(sender, e);
	}
}

/// <summary>
/// A mouse event on the view as a tool gets it.
/// </summary>
internal class CadMouseEventArgs : MouseEventArgs
{
	internal CadMouseEventArgs(MouseEventArgs e)
		: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
	{
	}
}

/// <summary>
/// Runs the view tools one at a time on a view: a started tool replaces the running one, keys are
/// sent to it as messages, and cancelling ends it without its result.
/// </summary>
internal class CadHost : CommandStack
{
	internal CadHost(IRedrawable viewport)
	{
		Viewport = viewport;
	}

	internal IRedrawable Viewport { get; }

	internal CadToolBase ActiveTool => CurrentCommand as CadToolBase;

	internal bool StartTool(CadToolBase tool, object param)
	{
		tool.Attach(this);
		return ReplaceCommand(tool);
	}

	internal void CancelTool()
	{
		ClearCommands();
	}

	internal void EndTool(CadToolBase tool)
	{
		if (CurrentCommand == tool)
		{
			PopCommand();
		}
	}

	/// <summary>
	/// True when the running tool used the message; false without a tool.
	/// </summary>
	internal bool SendMessage(string messageName, Keys key, bool sendAll)
	{
		return base.SendMessage(messageName, key, sendAll) is bool used && used;
	}
}
