/*
 * Carries one render pass to layer handlers: the camera, the target Graphics, a MapPainter and a
 * RenderItemList built from the camera, and the pass number. BitmapLayer reads Finished afterwards
 * to decide whether later passes may reuse its cached image.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

public class RenderEventArgs : EventArgs
{
	private readonly ICamera _View;
	
	private readonly MapPainter _Transform;
	
	private Graphics _Graphics;
	
	private readonly RenderItemList _Items;
	
	private readonly int _Times;
	
	private bool _Finished;

	public ICamera MapView => _View;

	public MapPainter Transform => _Transform;

	public Graphics Graphics
	{
		get
		{
			return _Graphics;
		}
		internal set
		{
			_Graphics = value;
		}
	}

	public RenderItemList Items => _Items;

	public int Times => _Times;

	public bool Finished
	{
		get
		{
			return _Finished;
		}
		set
		{
			_Finished = value;
		}
	}

	public RenderEventArgs(ICamera view, Graphics graphics, int times)
	{
		_View = view;
		_Transform = new MapPainter(view, graphics);
		Graphics = graphics;
		_Items = new RenderItemList(view);
		_Times = times;
		// Starts as done, so handlers that never set Finished mark the layer as complete.
		Finished = true;
	}
}

public partial class RenderItemList
{
	private readonly RenderItem[] _Items;

	private readonly int _Count;

	[IndexerName("d")]
	public RenderItem this[int index] => _Items[index];
}
