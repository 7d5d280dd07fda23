/*
 * Caches a layer's drawing in an off-screen 32-bit ARGB bitmap the size of the camera's view, then
 * copies it onto the target surface. Draw first resizes the bitmap if needed. It then either
 * reuses the last image or re-renders by letting OnRendering and then the Rendering handlers paint
 * into it, and keeps their Finished verdict for the next call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

public class BitmapLayer : Component, ILayer
{
	private bool disposedValue;
	
	private Bitmap _Bitmap;
	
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

	public BitmapLayer()
	{
	}

	public BitmapLayer(ICamera view)
	{
		MapView = view;
	}

	public BitmapLayer(IContainer container)
	{
		container.Add(this);
	}

	public void Draw(Graphics graphics, int times, int viewHeight)
	{
		if (MapView == null)
		{
			return;
		}
		if (MapView.View == null)
		{
			return;
		}
		if (MapView.View.Width == 0)
		{
			return;
		}
		if (MapView.View.Height == 0)
		{
			return;
		}
		// A view size change discards the old bitmap, and its replacement starts blank.
		if (_Bitmap == null || _Bitmap.Width != MapView.View.Width || _Bitmap.Height != MapView.View.Height)
		{
			_Bitmap?.Dispose();
			_Bitmap = new Bitmap(MapView.View.Width, MapView.View.Height, PixelFormat.Format32bppArgb);
		}
		// Pass zero always re-renders; later passes reuse the cached image only while the handlers
		// last reported it finished.
		if (times != 0 && DrawFinished)
		{
			// Y is flipped so that Origin counts up from the bottom: with viewHeight 600, bitmap
			// height 400 and Origin.Y 50, the image's top lands at 150.
			graphics.DrawImage(_Bitmap, Origin.X, viewHeight - _Bitmap.Height - Origin.Y);
			return;
		}
		Graphics graphics2 = Graphics.FromImage(_Bitmap);
		try
		{
			RenderEventArgs renderEventArgs = new RenderEventArgs(MapView, graphics2, times);
			OnRendering(renderEventArgs);
			Rendering?.Invoke(this, renderEventArgs);
			DrawFinished = renderEventArgs.Finished;
		}
		finally
		{
			graphics2?.Dispose();
		}
		graphics.DrawImage(_Bitmap, Origin.X, viewHeight - _Bitmap.Height - Origin.Y);
	}

	protected virtual void OnRendering(RenderEventArgs e)
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (!disposedValue)
		{
			if (disposing)
			{
				Bitmap bitmap = _Bitmap;
				if (bitmap != null)
				{
					_Bitmap.Dispose();
					_Bitmap = null;
				}
			}
			disposedValue = true;
		}
		base.Dispose(disposing);
	}
}
