/*
 * Gives four mouse tools one IMouseTool face and sends each command to the tool that matches the
 * camera setup's CameraType. Setting Target or Setup passes the value to all four tools, so they
 * share one drawable and one camera. Mode changes from every tool, and cancel requests from the
 * orbit and rotate tools, are raised again from here with the original tool as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public class MouseNavigator : Component, IMouseTool
{
	private IDrawable target;

	private CameraController setup;

	private readonly ArcballNavigator arcballTool;

	private readonly OrbitNavigator orbitTool;

	private readonly RotateTool rotation;

	private readonly PanTool panning;

	public IDrawable Target
	{
		get
		{
			return this.target;
		}
		set
		{
			// The Action assignment at the end must stay last. The RotateTool and PanTool setters
			// make themselves the drawable's Action, and this assignment hands Action back to the
			// navigator, so mouse commands go through ActiveTool.
			this.target = value;
			this.ArcballTool.p_ = value;
			this.OrbitTool.o = value;
			this.Rotation.Target = value;
			this.Panning.Target = value;
			if (this.target != null)
			{
				this.target.Action = this;
			}
		}
	}

	public CameraController Setup
	{
		get
		{
			return this.setup;
		}
		set
		{
			this.setup = value;
			this.ArcballTool.q_ = value;
			this.OrbitTool.p = value;
			this.Rotation.Camera = value;
			this.Panning.Camera = value;
		}
	}

	[Browsable(false)]
	public ArcballNavigator ArcballTool
	{
		get
		{
			return this.arcballTool;
		}
	}

	[Browsable(false)]
	public OrbitNavigator OrbitTool
	{
		get
		{
			return this.orbitTool;
		}
	}

	[Browsable(false)]
	public RotateTool Rotation
	{
		get
		{
			return this.rotation;
		}
	}

	[Browsable(false)]
	public PanTool Panning
	{
		get
		{
			return this.panning;
		}
	}

	[Browsable(false)]
	public IMouseTool ActiveTool
	{
		get
		{
			// Setup is read on every call, so it must be assigned first, and a change of
			// CameraType takes effect at once. A CameraKind other than the four listed yields
			// null.
			switch (this.setup.CameraType)
			{
			case CameraKind.a:
				return this.ArcballTool;
			case CameraKind.b:
				return this.OrbitTool;
			case CameraKind.c:
				return this.Rotation;
			case CameraKind.d:
				return this.Panning;
			default:
				return null;
			}
		}
	}

	[Browsable(false)]
	public MouseMode MouseMode
	{
		get
		{
			return this.ActiveTool.MouseMode;
		}
	}

	public void CancelAction()
	{
		this.ActiveTool.CancelAction();
	}

	public void ZoomCenter()
	{
		this.ActiveTool.ZoomCenter();
	}

	public void ZoomWindow()
	{
		this.ActiveTool.ZoomWindow();
	}

	public void Pan()
	{
		this.ActiveTool.Pan();
	}

	/// <summary>
	/// The tools are built only here and held in readonly fields, so the tool properties never
	/// return null and these subscriptions last as long as the navigator.
	/// </summary>
	public MouseNavigator()
	{
		this.arcballTool = new ArcballNavigator();
		this.orbitTool = new OrbitNavigator();
		this.rotation = new RotateTool();
		this.panning = new PanTool();
		this.ArcballTool.MouseModeChanged += new EventHandler(this.OnToolMouseModeChanged);
		this.OrbitTool.MouseModeChanged += new EventHandler(this.OnToolMouseModeChanged);
		this.Rotation.MouseModeChanged += new EventHandler(this.OnToolMouseModeChanged);
		this.Panning.MouseModeChanged += new EventHandler(this.OnToolMouseModeChanged);
		this.OrbitTool.a += new CancelEventHandler(this.OnToolCancelling);
		this.Rotation.Cancelling += new CancelEventHandler(this.OnToolCancelling);
	}

	public event EventHandler MouseModeChanged;

	public event CancelEventHandler Cancelling;

	private void OnToolMouseModeChanged(object sender, EventArgs e)
	{
		this.MouseModeChanged?.Invoke(sender, e);
	}

	/// <summary>
	/// The same CancelEventArgs object reaches listeners, so a listener that sets Cancel is seen by
	/// the tool that raised it. RotateTool checks it before acting on a middle click.
	/// </summary>
	private void OnToolCancelling(object sender, CancelEventArgs e)
	{
		this.Cancelling?.Invoke(sender, e);
	}
}
