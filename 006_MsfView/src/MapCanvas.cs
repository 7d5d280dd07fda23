using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

/// <summary>
/// 複数のレイヤーを重ねて描画する、ビューコントロールです。
/// </summary>
public partial class MapCanvas : Control, ISupportInitialize, ISizeProvider, IDrawable {
	#region フィールド

	/// <summary>
	/// アニメーション用のタイマー
	/// </summary>
	private readonly Timer _animeTimer;

	/// <summary>
	/// WndProc 処理を委任する対象
	/// </summary>
	private readonly MouseCameraInput _hook;

	/// <summary>
	/// 背面に描画するレイヤーリスト
	/// </summary>
	private readonly List<ILayer> _backwardLayers;

	/// <summary>
	/// 前面に描画するレイヤーリスト
	/// </summary>
	private readonly List<ILayer> _forwardLayers;

	/// <summary>
	/// このコントロールがデザイン モードでの使用のために初期化されているかどうか
	/// </summary>
	private bool _initializedAsDesignMode;

	/// <summary>
	/// Dispose 済みどうか
	/// </summary>
	private bool _disposed;

	/// <summary>
	/// アニメーション実行ありかどうか
	/// </summary>
	private bool _startAnimeTimer;

	/// <summary>
	/// EndInit で初期化が完了したかどうか
	/// </summary>
	private bool _initialized;

	/// <summary>
	/// 背面レイヤの描画先ビットマップ
	/// サイズの有効性を検査するのはコストが高いので
	/// <see cref="DrawAllLayers"/> 呼出し時など明示的に一回だけ検査します。
	/// </summary>
	private Bitmap _backBitmap;

	/// <summary>
	/// マウスボタンダウンしたかどうか
	/// </summary>
	private bool _mouseButtonDown;

	/// <summary>
	/// コントロールの座標
	/// </summary>
	private Point _location;

	/// <summary>
	/// 左クリック時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler<MouseEventDetails> LeftClicked;

	/// <summary>
	/// 右クリック時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler<MouseEventDetails> RightClicked;

	/// <summary>
	/// 左ダブルクリック時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler<MouseEventDetails> DoubleClicked;

	/// <summary>
	/// マウス操作時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler<MouseEventDetails> CursorResources;

	/// <summary>
	/// MouseEnter 時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler MouseEntered;

	/// <summary>
	/// MouseLeave 時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler MouseLeft;

	/// <summary>
	/// 背面レイヤの描画開始時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler Drawing;

	/// <summary>
	/// 背面レイヤの描画完了時の処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler Drawn;

	/// <summary>
	/// 前面に描画したレイヤーの処理対象
	/// </summary>
	[Category("MsfView")]
	public event EventHandler<DrawEventArgs<Graphics>> OverlayPaint;

	/// <summary>
	/// Click イベント
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public new event EventHandler Click {
		add {
			base.Click += value;
		}
		remove {
			base.Click -= value;
		}
	}

	/// <summary>
	/// <see cref="Control.DoubleClick"/> イベントへの転送
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public event EventHandler ForwardDoubleClick {
		add {
			DoubleClick += value;
		}
		remove {
			DoubleClick -= value;
		}
	}

	/// <summary>
	/// <see cref="Control.MouseClick"/> イベントへの転送
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public event MouseEventHandler ForwardMouseClick {
		add {
			MouseClick += value;
		}
		remove {
			MouseClick -= value;
		}
	}

	/// <summary>
	/// <see cref="Control.MouseDoubleClick"/> イベントへの転送
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public event MouseEventHandler ForwardMouseDoubleClick {
		add {
			MouseDoubleClick += value;
		}
		remove {
			MouseDoubleClick -= value;
		}
	}

	/// <summary>
	/// マウス押下時の外部処理の委任先
	/// </summary>
	internal event EventHandler<MouseEventArgs> MousePressed;

	/// <summary>
	/// マウス解放時の外部処理の委任先
	/// </summary>
	internal event EventHandler<MouseEventArgs> MouseReleased;

	/// <summary>
	/// マウス移動時の外部処理の委任先
	/// </summary>
	internal event EventHandler<MouseEventArgs> MouseMoved;

	/// <summary>
	/// 描画を停止しているかどうか
	/// </summary>
	private bool _frozenLayout;

	/// <summary>
	/// 図形などのアクションをキャプチャし行う処理
	/// </summary>
	private IMouseTool _action;

	/// <summary>
	/// アニメ進捗用
	/// </summary>
	private int _animationNumerator;

	/// <summary>
	/// すべての背面レイヤの描画が完了したかどうか
	/// </summary>
	private bool _drawFinished;


	#endregion

	#region プロパティ

	/// <summary>
	/// コントロールの背景色
	/// </summary>
	[Category("Appearance")]
	[DefaultValue(typeof(Color), "White")]
	public override sealed Color BackColor {
		get {
			return base.BackColor;
		}
		set {
			base.BackColor = value;
		}
	}

	/// <summary>
	/// アニメに使用する間隔
	/// 0 以下を設定するとアニメを停止します。
	/// </summary>
	[DefaultValue(0)]
	public int TimerInterval {
		get => !_startAnimeTimer ? 0 : _animeTimer.Interval;
		set {
			switch (value) {
				// Only a positive interval arms the timer flag; the timer is actually started by
				// Draw, not here.
				case var interval when interval > 0:
					_animeTimer.Interval = value;
					_startAnimeTimer = true;
					return;

				// Values of 0 or below stop the timer and make the getter report 0, whatever
				// Interval still holds.
				default:
					_animeTimer.Stop();
					break;
			}
			_startAnimeTimer = false;
		}
	}

	/// <summary>
	/// true の間は描画を行いません。
	/// </summary>
	[Browsable(false)]
	public bool IsPaused {
		get => _frozenLayout;
		set => _frozenLayout = value;
	}

	/// <summary>
	/// 図形などのアクションをキャプチャし行う処理
	/// </summary>
	[Browsable(false)]
	public IMouseTool Action {
		get => _action;
		set => _action = value;
	}

	/// <summary>
	/// 描画領域の幅
	/// </summary>
	int ISizeProvider.Width {
		get {
			return ClientSize.Width;
		}
	}

	/// <summary>
	/// 描画領域の高さ
	/// </summary>
	int ISizeProvider.Height {
		get {
			return ClientSize.Height;
		}
	}

	/// <summary>
	/// アニメ進捗
	/// </summary>
	protected int LayerOffsetValue {
		get => _animationNumerator;
		set => _animationNumerator = value;
	}

	/// <summary>
	/// すべての背面レイヤの描画が完了したかどうか
	/// </summary>
	protected bool AllLayersDrawn {
		get => _drawFinished;
		set => _drawFinished = value;
	}
	#endregion

	#region メソッド

	/// <summary>
	/// 初期処理を開始を通知します。
	/// </summary>
	void ISupportInitialize.BeginInit() {
		SetupDoubleBuffer();
	}

	/// <summary>
	/// 初期処理完了を通知します。
	/// </summary>
	void ISupportInitialize.EndInit() {
		InitializeRuntimeState();
	}

	/// <summary>
	/// shift キーが押されているか確認します。
	/// </summary>
	/// <returns>押されていれば true</returns>
	public static bool IsShiftDown() {
		return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
	}

	/// <summary>
	/// ctrl キーが押されているか確認します。
	/// </summary>
	/// <returns>押されていれば true</returns>
	public static bool IsControlDown() {
		return (Control.ModifierKeys & Keys.Control) == Keys.Control;
	}


	/// <summary>
	/// 背面にレイヤーを追加します。
	/// </summary>
	/// <param name="layer">追加するレイヤー</param>
	public void AddLayer(ILayer layer) {
		_backwardLayers.Add(layer);
	}

	/// <summary>
	/// 背面にあるレイヤーを削除します。
	/// </summary>
	/// <param name="layer">削除するレイヤー</param>
	public void RemoveLayer(ILayer layer) {
		_backwardLayers.Remove(layer);
	}

	/// <summary>
	/// 前面にレイヤーを追加します。
	/// </summary>
	/// <param name="layer">前面レイヤ</param>
	public void AddOverlay(ILayer layer) {
		_forwardLayers.Add(layer);
	}

	/// <summary>
	/// 前面にあるレイヤーを削除します。
	/// </summary>
	/// <param name="layer">前面レイヤ</param>
	public void RemoveOverlay(ILayer layer) {
		_forwardLayers.Remove(layer);
	}

	/// <summary>
	/// すべてのレイヤーの描画が完了するまで描画を繰り返します。
	/// </summary>
	public void WaitForLayers() {
		Cursor = Cursors.WaitCursor;

		// The loop ends only when a DrawAllLayers pass finds every background layer reporting
		// DrawFinished; a layer that never reports finished keeps this loop running and blocks the
		// UI thread, since each pass calls Refresh synchronously.
		while (!_drawFinished) {
			OnPaintFrameDisplayChanged(null, null);
		}

		Cursor = Cursors.Default;
	}

	/// <summary>
	/// アニメを最初からやり直し、すべてのレイヤーを描画します。
	/// </summary>
	public void Draw() {
		if (_initializedAsDesignMode) {
			return;
		}

		// The timer only restarts when an interval above 0 was set; the animation counter is reset
		// either way.
		var startFlag = _startAnimeTimer;
		_animationNumerator = 0;

		if (startFlag) {
			// Stop, then Start restarts the full timer interval, so the first tick comes one whole
			// interval after frame 0 is drawn.
			_animeTimer.Stop();
			_animeTimer.Start();
		}

		DrawAllLayers();
		Refresh();
	}

	/// <summary>
	/// 描画用ビットマップをクライアントサイズに合わせ、背景色でクリアします。
	/// </summary>
	public void ResetBuffer() {
		// A zero width or height would make the Bitmap constructor throw, so the method returns
		// early and keeps the old buffer.
		if (ClientSize.Width == 0 || ClientSize.Height == 0) {
			return;
		}

		if (_backBitmap == null || _backBitmap.Size != ClientSize) {
			_backBitmap?.Dispose();
			_backBitmap = new Bitmap(ClientSize.Width, ClientSize.Height, PixelFormat.Format32bppArgb);
		}

		// 背景クリア
		using (var graphics = Graphics.FromImage(_backBitmap)) {
			graphics.Clear(BackColor);
		}
	}

	/// <summary>
	/// 前面オーバーレイを再描画します。
	/// </summary>
	public void DrawOverlay() {
		Refresh();
	}

	/// <summary>
	/// アンマネージドリソースを解放し、オプションでマネージドリソースも解放します。
	/// -  このクラスのインスタンス破棄時の処理要件です。
	/// -  <see cref="Control.Dispose(bool)"/> オーバーライド用の共通メソッドです。
	/// -  System.Drawing.Graphics などのリソースは Dispose する必要があります。
	/// </summary>
	/// <param name="disposing">アンマネージド リソースとマネージド リソースの両方を解放する場合は true。アンマネージド 
	/// リソースのみを解放する場合は false</param>
	protected override void Dispose(bool disposing) {
		// The guard makes repeated Dispose calls do nothing, so the timer and buffer are only
		// released once.
		if (_disposed) {
			return;
		}

		if (disposing) {
			_animeTimer.Dispose();
			// ReSharper disable once UseNullPropagationWhenPossible
			if (_backBitmap != null) {
				_backBitmap.Dispose();
				_backBitmap = null;
			}
		}

		_disposed = true;

		base.Dispose(disposing);
	}

	/// <summary>
	/// 初期処理を開始を通知します。
	/// </summary>
	protected void SetupDoubleBuffer() {
		DoubleBuffered = true;
	}

	/// <summary>
	/// 初期処理完了を通知します。
	/// </summary>
	protected void InitializeRuntimeState() {
		_initialized = true;
		// _initialized is set before the design-mode checks, so OnResize calls Draw in design mode
		// too, and Draw returns at once there.
		Cursor = DrawingStyle.MoveCursor;

		//-- デザイン モード
		if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) {
			_initializedAsDesignMode = true;
			return;
		}

		//-- デザイナのプロセス
		if (Process.GetCurrentProcess().ProcessName.ToUpperInvariant() == StringLookup.Get(25912)
		    || Process.GetCurrentProcess().ProcessName.ToUpperInvariant() == StringLookup.Get(25905)) {
			_initializedAsDesignMode = true;
			return;
		}

		if (AppDomain.CurrentDomain.FriendlyName == StringLookup.Get(25894)) {
			_initializedAsDesignMode = true;
		}
	}



	/// <summary>
	/// ウィンドウ メッセージを処理します。
	/// <see cref="_hook"/> が処理しなかったメッセージのみ既定の処理を行います。
	/// </summary>
	/// <param name="m">Windows メッセージを表す、<see cref="Message" />。</param>
	protected override void WndProc(ref Message m) {
		// Messages that the hook reports as handled never reach base.WndProc, so the Control mouse
		// events and the overrides below do not fire for them.
		if (!_hook.ProcessMessage(this, ref m)) {
			base.WndProc(ref m);
		}
	}

	/// <summary>
	/// レイヤーを一つずつ一通り描画します。
	/// </summary>
	protected virtual void DrawAllLayers() {
		if (_initializedAsDesignMode) {
			return;
		}

		//-- 背面レイヤは DrawFinished 次第でアニメを進行させます。

		_drawFinished = true;


		Drawing?.Invoke(this, EventArgs.Empty);

		// The Drawing event has already fired at this point, but on a zero-sized client area Drawn
		// never does, so listeners must not expect the two to come in pairs.
		if (ClientSize.Width == 0 || ClientSize.Height == 0) {
			return;
		}

		// The buffer is only recreated when the size changes; for example, resizing from 800x600
		// to 801x600 disposes the old 32bpp bitmap and allocates a new one.
		if (_backBitmap == null || _backBitmap.Size != ClientSize) {
			// ReSharper disable once UseObjectOrCollectionInitializer
			_backBitmap?.Dispose();
			_backBitmap = new Bitmap(ClientSize.Width, ClientSize.Height, PixelFormat.Format32bppArgb);
		}

		using (var graphics = Graphics.FromImage(_backBitmap)) {
			graphics.Clear(BackColor);

			foreach (var layer in _backwardLayers) {
				// Background layers get the current animation frame, while foreground layers in
				// OnPaint always get 0, so only the background animates.
				layer.Draw(graphics, _animationNumerator, _backBitmap.Height);

				// どれか１つでも未完了状態なら全体完了フラグを折る
				if (!layer.DrawFinished) {
					_drawFinished = false;
				}
			}
		}

		// 描画完了を通知
		Drawn?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// コントロールが、Paint イベントが発生したとき、描画済みの背面と前面のレイヤーを描画します。
	/// </summary>
	/// <param name="e">イベント データをを含む <see cref="PaintEventArgs" />。</param>
	protected override void OnPaint(PaintEventArgs e) {
		if (_initializedAsDesignMode) {
			base.OnPaint(e);
			e.Graphics.DrawString(StringLookup.Get(25944), Font, Brushes.Red, 4f, 4f);
			return;
		}

		// Before EndInit, while paused, hidden, or zero-sized, only the base painting runs and the
		// buffer is not drawn.
		if (
			!_initialized || _frozenLayout
			||
			!Visible
			||
			ClientSize.Width == 0
			|| ClientSize.Height == 0
		) {
			base.OnPaint(e);
			return;
		}

		// Until DrawAllLayers has created the buffer, nothing is drawn here; foreground layers and
		// OverlayPaint are skipped as well.
		if (_backBitmap != null) {
			//-- 背面レイヤを描画済みのビットマップ
			e.Graphics.DrawImage(
				_backBitmap
				, ClientRectangle
				, new Rectangle(0, 0, _backBitmap.Width, _backBitmap.Height)
				, GraphicsUnit.Pixel
			);

			//-- 描画済みビットマップの上に前面レイヤを描画
			foreach (var layer in _forwardLayers) {
				layer.Draw(e.Graphics, 0, _backBitmap.Height);
			}

			OverlayPaint?.Invoke(this, new DrawEventArgs<Graphics>(e.Graphics));
		}

		base.OnPaint(e);
	}

	/// <summary>
	/// コントロールが、Resize イベントが発生したとき、すべてのレイヤーを再描画します。
	/// </summary>
	/// <param name="e">イベント データをを含む<see cref="EventArgs" />。</param>
	protected override void OnResize(EventArgs e) {
		base.OnResize(e);

		// 初期化完了後のみ再描画します。
		if (_initialized) {
			// Resizes that happen before EndInit do not draw; the first Draw after initialization
			// creates the buffer at the current size.
			Draw();
		}
	}

	/// <summary>
	/// コントロールが MouseUp イベント発生時、 LeftClicked・RightClicked イベントも発生させます。
	/// </summary>
	/// <param name="e">イベント データをを含む<see cref="MouseEventArgs" />。</param>
	protected override void OnMouseUp(MouseEventArgs e) {
		// This loop runs at most once, because of the break at its end, so it works like an if on
		// _mouseButtonDown.
		while (_mouseButtonDown) {
			switch (e.Button) {
				case MouseButtons.Left:
					LeftClicked?.Invoke(this, new MouseEventDetails(e));
					break;
				case MouseButtons.Right:
					RightClicked?.Invoke(this, new MouseEventDetails(e));
					break;
			}

			// The flag is cleared so that one press raises at most one click event.
			_mouseButtonDown = false;

			break;
		}

		base.OnMouseUp(e);
	}

	/// <summary>
	/// コントロールが MouseDoubleClick イベント発生時、左ボタンなら DoubleClicked イベントも発生させます。
	/// </summary>
	/// <param name="e">イベント データをを含む<see cref="MouseEventArgs" />。</param>
	protected override void OnMouseDoubleClick(MouseEventArgs e) {
		switch (e.Button) {
			case MouseButtons.Left:
				DoubleClicked?.Invoke(this, new MouseEventDetails(e));
				// Clearing the flag here keeps the MouseUp that follows a double-click from also
				// raising LeftClicked.
				_mouseButtonDown = false;
				break;
		}

		base.OnMouseDoubleClick(e);
	}

	/// <summary>
	/// コントロールが、<see cref="Control.MouseEnter" /> イベント発生時、このメソッドを発生させます。
	/// </summary>
	/// <param name="e">イベント データをを含む<see cref="EventArgs" />。</param>
	protected override void OnMouseEnter(EventArgs e) {
		MouseEntered?.Invoke(this, e);

		base.OnMouseEnter(e);
	}

	/// <summary>
	/// コントロールが、<see cref="Control.MouseLeave" /> イベント発生時、座標を初期化し このメソッドを発生させます。
	/// </summary>
	/// <param name="e">イベント データをを含む<see cref="EventArgs" />。</param>
	protected override void OnMouseLeave(EventArgs e) {
		// Leaving the control cancels a pending click, so releasing the button outside the control
		// raises no click event.
		_mouseButtonDown = false;
		MouseLocation = _location;
		MouseLeft?.Invoke(this, e);

		base.OnMouseLeave(e);
	}
	#endregion

	#region イベントハンドラ

	/// <summary>
	/// Timer 時の処理を提供します。
	/// </summary>
	/// <param name="sender"><see cref="object"/> それを発生させたインスタンス</param>
	/// <param name="e"><see cref="EventArgs"/> のイベントデータを格納している<see cref="EventArgs"/>。</param>
	private void OnPaintFrameDisplayChanged(object sender, EventArgs e) {
		// Once every layer has finished, ticks stop advancing the frame counter, so a finished
		// animation stays on its last frame until Draw resets the counter to 0.
		if (_drawFinished) {
			return;
		}

		// The counter is advanced before drawing, so the first timer tick after Draw draws frame
		// 1; Draw itself draws frame 0.
		_animationNumerator++;

		DrawAllLayers();

		// 領域のみ無効化しウィンドウに WM_PAINT を通知。
		Refresh();
	}

	/// <summary>
	/// マウス押下を外部へ委任します。
	/// </summary>
	/// <param name="sender"><see cref="object"/> それを発生させたインスタンス</param>
	/// <param name="e"><see cref="MouseEventArgs"/> のイベントデータを格納している<see cref="MouseEventArgs"/>。</param>
	private void OnMousePressedForExternal(object sender, MouseEventArgs e) {
		MousePressed?.Invoke(sender, e);
	}

	/// <summary>
	/// マウス解放を外部へ委任します。
	/// </summary>
	/// <param name="sender"><see cref="object"/> それを発生させたインスタンス</param>
	/// <param name="e"><see cref="MouseEventArgs"/> のイベントデータを格納している<see cref="MouseEventArgs"/>。</param>
	private void OnMouseReleasedForExternal(object sender, MouseEventArgs e) {
		MouseReleased?.Invoke(sender, e);
	}

	/// <summary>
	/// マウス移動を外部へ委任します。
	/// </summary>
	/// <param name="sender"><see cref="object"/> それを発生させたインスタンス</param>
	/// <param name="e"><see cref="MouseEventArgs"/> のイベントデータを格納している<see cref="MouseEventArgs"/>。</param>
	private void OnMouseMovedForExternal(object sender, MouseEventArgs e) {
		MouseMoved?.Invoke(sender, e);
	}
	#endregion
}
