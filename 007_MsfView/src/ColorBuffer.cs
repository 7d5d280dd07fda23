using System;
using System.Collections.Generic;
using System.Drawing;
using MsfView;
using MsfView.Drawer;
using OpenTK.Graphics.OpenGL4;
using Msf.Geometry;

class ColorBuffer : BufferBase
{
	#region constructor

	/// <summary>
	/// 線の頂点の配列を作る。
	/// </summary>
	/// <param name="origin">オフセット値</param>
	protected ColorBuffer(in BatchConfig origin)
	{
		_origin = origin;
	}

	#endregion

	#region property

	/// <summary>
	/// 配列に格納されている頂点の数を取り出すか設定する。
	/// </summary>
	/// <value>頂点の数。</value>
	protected int VertexCount { get; private set; }

	#endregion

	#region method

	#region 点

	/// <summary>
	/// 頂点データをバッファに転送する。
	/// </summary>
	/// <param name="renderingArgs">描画イベントの引数</param>
	/// <param name="drawBuffer">描画バッファ</param>
	public void Draw(GLViewRenderingEventArgs renderingArgs, GLDrawBuffer drawBuffer)
	{
		// With no vertices nothing is uploaded and OnFlush is not called. Vertices not yet packed by
		// FinishAdding are packed here first.
		int count = VertexCount;
		if (count > 0)
		{
			if (_data == null || _data.Length != ColorVertex.Size * count)
				FinishAdding();
			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, ColorVertex.Size * VertexCount, _data);
			OnFlush();
		}
	}

	/// <summary>
	/// 点を追加する。
	/// </summary>
	/// <param name="x">x座標</param>
	/// <param name="y">y座標</param>
	/// <param name="z">z座標</param>
	/// <param name="color">色</param>
	protected void AddVertex(double x, double y, double z, Color color)
	{
		List<ColorVertex> vertexes = _vertexes;

		// Positions are stored relative to the buffer's origin, so large coordinates survive the
		// float conversion.
		vertexes.Add(new ColorVertex((float)(x - _origin.X), (float)(y - _origin.Y), (float)(z - _origin.Z), color));
		// VertexCount is kept separately and incremented alongside every Add, so the two must stay
		// in step.
		VertexCount++;
	}

	/// <summary>
	/// 点を追加する。
	/// </summary>
	/// <param name="p">座標</param>
	/// <param name="color">色</param>
	protected void AddVertex(in Point3 p, Color color)
	{
		_vertexes.Add(new ColorVertex((float)(p.X - _origin.X), (float)(p.Y - _origin.Y), (float)(p.Z - _origin.Z), color));
		VertexCount++;
	}

	/// <summary>
	/// Packs the added vertices into the byte array that Draw uploads.
	/// </summary>
	public unsafe void FinishAdding()
	{
		_data = new byte[ColorVertex.Size * VertexCount];
		fixed (byte* p = _data)
		{
			for (int i = 0; i < VertexCount; i++)
				((ColorVertex*)p)[i] = _vertexes[i];
		}
	}

	/// <summary>
	/// 頂点データの転送後に呼び出される。
	/// </summary>
	protected virtual void OnFlush()
	{
	}

	#endregion

	#endregion

	#region field

	readonly BatchConfig _origin;

	byte[] _data;

	readonly List<ColorVertex> _vertexes = new List<ColorVertex>();

	#endregion
}
