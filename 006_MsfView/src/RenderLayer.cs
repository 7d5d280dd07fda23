using System;
using System.ComponentModel;
using System.Drawing;

/// <summary>
/// Holds the same settings as BitmapLayer but draws straight onto the target with no cache;
/// OnRendering is its extension point.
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

	/// <summary>
	/// Renders every pass straight onto the given surface, shifted by Origin measured from the
	/// bottom left; the handlers' verdict becomes DrawFinished.
	/// </summary>
	public void Draw(Graphics graphics, int times, int viewHeight)
	{
		if (MapView == null)
		{
			return;
		}
		System.Drawing.Drawing2D.Matrix transform = graphics.Transform;
		graphics.TranslateTransform(Origin.X, -Origin.Y);
		try
		{
			RenderEventArgs renderEventArgs = new RenderEventArgs(MapView, graphics, times);
			OnRendering(renderEventArgs);
			Rendering?.Invoke(this, renderEventArgs);
			DrawFinished = renderEventArgs.Finished;
		}
		finally
		{
			graphics.Transform = transform;
		}
	}

	protected virtual void OnRendering(RenderEventArgs e)
	{
	}
}
