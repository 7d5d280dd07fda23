using System;
using System.ComponentModel;
using System.Drawing;

/// <summary>
/// Holds the same settings as BitmapLayer but has no Draw or cache; OnRendering is its extension
/// point.
/// </summary>
public class RenderLayer : Component, ILayer
{
	private ICamera _View;

	private bool _DrawFinished;

	private Point _Location = Point.Empty;

	public event EventHandler<RenderEventArgs> Rendering;

	public ICamera MapView
	{
		get
		{
			return _View;
		}
		set
		{
			_View = value;
		}
	}

	[DefaultValue(typeof(Point), "0,0")]
	public Point Origin
	{
		get
		{
			return _Location;
		}
		set
		{
			_Location = value;
		}
	}

	[Browsable(false)]
	public bool DrawFinished
	{
		get
		{
			return _DrawFinished;
		}
		set
		{
			_DrawFinished = value;
		}
	}

	public RenderLayer()
	{
	}

	public RenderLayer(ICamera view)
	{
		MapView = view;
	}

	public RenderLayer(IContainer container)
	{
		container.Add(this);
	}

	protected virtual void OnRendering(RenderEventArgs e)
	{
	}
}
