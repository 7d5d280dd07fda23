/*
 * Keeps the mouse position over the canvas current and raises Dragged on moves with a button held;
 * the constructor sets up the frame timer, the mouse hook and the layer lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class MapCanvas {
	/// <summary>
	/// マウスの位置 (クライアント座標)
	/// </summary>
	[Browsable(false)]
	public Point MouseLocation { get; protected set; }

	/// <summary>
	/// ボタンを押したままマウスを動かした時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler<MouseEventDetails> Dragged;

	/// <summary>
	/// インスタンスを初期化します。
	/// </summary>
	public MapCanvas() {
		_animeTimer = new Timer();
		_hook = new MouseCameraInput();
		_backwardLayers = new List<ILayer>();
		_forwardLayers = new List<ILayer>();
		BackColor = Color.White;
		_animeTimer.Tick += OnPaintFrameDisplayChanged;
		_hook.MouseDown += OnMousePressedForExternal;
		_hook.MouseUp += OnMouseReleasedForExternal;
		_hook.MouseMove += OnMouseMovedForExternal;
	}

	/// <summary>
	/// 押下を記録し、MouseUp でクリックを通知できるようにします。
	/// </summary>
	protected override void OnMouseDown(MouseEventArgs e) {
		_mouseButtonDown = true;
		// Set before the base call, so handlers of the MouseDown event it raises already read the
		// new location.
		MouseLocation = e.Location;
		base.OnMouseDown(e);
	}

	/// <summary>
	/// 位置を記録し、ボタンが押されていれば Dragged を発生させます。
	/// </summary>
	protected override void OnMouseMove(MouseEventArgs e) {
		MouseLocation = e.Location;
		// Raised on every move, with or without a button, before Dragged.
		CursorResources?.Invoke(this, new MouseEventDetails(e));
		// Any held button counts, so the first move after a press is already a drag.
		if (e.Button != MouseButtons.None) {
			Dragged?.Invoke(this, new MouseEventDetails(e));
		}
		base.OnMouseMove(e);
	}
}
