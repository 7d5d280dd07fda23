/*
 * Shows a histogram image with two draggable vertical markers below it that pick a sub-range,
 * stored as ratios in [0, 1]. Mouse events go to the two nested Handle objects: a mouse move over
 * a marker gives it hover focus, mouse down captures the focused one, later moves snap its ratio
 * to histogram bins through RoundRatio, and mouse up releases it. A handle raises ValueChanged
 * only when its snapped ratio changes, and the control forwards this as RatioRangeChanged.
 * ScaledRange turns the ratios back into data values along _histogram.Range. MakeHistogram draws
 * bars, axis labels and a red marker into _bmp, which OnPaint copies to the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalriZo.Commands
{
    /// <summary>
    /// ヒストグラムを表示するコントロール
    /// </summary>
    public sealed partial class HistogramBox : UserControl
    {
        // コントロールレイアウト設定
        private const float _layoutLeftPadding = 26.0f;
        /// <summary>
        /// Bottom space under the bar baseline, kept for the axis tick labels.
        /// </summary>
        private const float _layoutBottomPadding = 20.0f;
        private const float _layoutLabelShift = 6.0f;
        /// <summary>
        /// Minimum pixel gap between two drawn axis labels.
        /// </summary>
        private const float _layoutMinLabelInterval = 100.0f;
        /// <summary>
        /// Height of the marker strip; Handle.Draw draws from _baseX + 1 to _baseX + _rangerHeight
        /// - 2.
        /// </summary>
        private const int _rangerHeight = 24;

        // コントロール
        private readonly Handle _upperRuler;
        private readonly Handle _lowerRuler;

        /* ヒストグラム描画用フィールド */
        private bool _disposed;
        /// <summary>
        /// Rendered histogram; while it is null, OnPaint draws only an empty frame and no markers.
        /// </summary>
        private Bitmap? _bmp;
        private IContainer? components;

        /// <summary>
        /// Both handles start at ratio 0.5 and share one change handler. DoubleBuffered reduces
        /// flicker from the Invalidate calls made while dragging.
        /// </summary>
        public HistogramBox()
        {
            InitializeComponent();

            _upperRuler = new Handle(this);
            _upperRuler.ValueChanged += OnRangerChanged;
            _lowerRuler = new Handle(this);
            _lowerRuler.ValueChanged += OnRangerChanged;
            DoubleBuffered = true;
        }

        /// <summary>
        /// ヒストグラム範囲のコントロール値が変更されたときに発生します。
        /// </summary>
        public event EventHandler? RatioRangeChanged;

        /// <summary>
        /// Linear mapping from Range.up (ratio 0) to Range.low (ratio 1); e.g. up=0, low=200 and
        /// ratios 0.25/0.75 give 50 and 150.
        /// </summary>
        internal MultiImageModel.BrightnessMprStretch ScaledRange
        {
            get
            {
                double span = _histogram.Range.low - _histogram.Range.up;
                return new MultiImageModel.BrightnessMprStretch(_upperRuler.Ratio * span + _histogram.Range.up, _lowerRuler.Ratio * span + _histogram.Range.up);
            }
        }

        internal MultiImageModel.BrightnessMprStretch HandleRatios
        {
            get => new MultiImageModel.BrightnessMprStretch(_upperRuler.Ratio, _lowerRuler.Ratio);
            // Sets ratios directly, with no snapping, no clamping and no ValueChanged; Invalidate
            // lets Draw recompute the marker positions.
            set
            {
                _upperRuler.Ratio = value.up;
                _lowerRuler.Ratio = value.low;
                Invalidate();
            }
        }

        /// <summary>
        /// When false, markers are drawn light gray and OnMouseMove returns early, so no hover
        /// focus or drag update happens.
        /// </summary>
        internal bool IsActive { get; set; } = true;

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _bmp?.Dispose();
                _bmp = null;
            }

            _disposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// The handles must be drawn before the arrow line, because Draw updates the PixelX values
        /// that the arrow connects.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            if (_bmp != null)
            {
                g.DrawLine(Pens.Black, 0, 0, Width - 1, 0);
                g.DrawLine(Pens.Black, 0f, 0f, 0f, _bmp.Height - _layoutBottomPadding + 1f);
                g.DrawLine(Pens.Black, Width - 1f, 0f, Width - 1f, _bmp.Height - _layoutBottomPadding + 1f);
                // Offset by 1 px so the bitmap sits inside the black frame lines drawn above.
                g.DrawImage(_bmp, 1, 1);
                var rangeColor = IsActive ? Color.Black : Color.LightGray;

                // コントロール描画
                _upperRuler.Draw(g, rangeColor);
                _lowerRuler.Draw(g, rangeColor);

                using (var pen = new Pen(rangeColor))
                using (var cap = new AdjustableArrowCap(4, 4, true))
                {
                    pen.CustomStartCap = cap;
                    pen.CustomEndCap = cap;
                    // The double-headed arrow runs 12 px above the control bottom, inside the
                    // marker strip.
                    var y = Height - 12;
                    g.DrawLine(pen, _upperRuler.PixelX, y, _lowerRuler.PixelX, y);
                }
            }
            else
            {
                g.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - _rangerHeight);
            }

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The upper marker gets first chance; only a marker that already has hover focus can
            // be captured.
            if (!_upperRuler.TryBeginDrag(e.Location))
            {
                _lowerRuler.TryBeginDrag(e.Location);
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Short-circuit: once one marker reports a release, the other is not checked.
            if (_upperRuler.EndDrag(e.Location) || _lowerRuler.EndDrag(e.Location))
            {
                Invalidate();
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!IsActive)
            {
                return;
            }

            // Short-circuit: while the upper marker handles the move, the lower one's hover state
            // waits for a later move.
            if (_upperRuler.UpdateDrag(e.Location) || _lowerRuler.UpdateDrag(e.Location))
            {
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // コントロールの状態をリセットする。
            if (_upperRuler.EndHover() || _lowerRuler.EndHover())
            {
                Invalidate();
            }
        }

        private void OnRangerChanged(object? sender, EventArgs e)
        {
            RatioRangeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// step is the bar width per bin, and targetY scales counts so that HistMax reaches
        /// _layoutLabelShift below the top. E.g. a 400x200 bitmap with HistMax 100 gives gh = 180
        /// and targetY = (180 - 6) / 100 = 1.74 px per count.
        /// </summary>
        private void MakeHistogram(double maxY)
        {
            using (Graphics g = Graphics.FromImage(_bmp!))
            {
                g.Clear(BackColor);

                float step = (float)(_bmp!.Width - _layoutLeftPadding * 2) / _histogram.HIST_SIZE;
                float penWidth = Math.Max(step, 1.0f);
                float gh = _bmp.Height - _layoutBottomPadding;
                float targetY = (float)(gh - _layoutLabelShift) / (float)(_histogram.HistMax);

                float x = _layoutLeftPadding;

                //---- ヒストグラムの描画 ----
                g.FillRectangle(Brushes.White, 0f, 0f, Width, gh);
                {
                    for (int i = 0; i < _histogram.HIST_SIZE; ++i)
                    {
                        // Empty bins are skipped, leaving white background.
                        if (_histogram.HistVal(i) > 0)
                        {
                            var fy = gh - (_histogram.HistVal(i) * targetY);

                            g.FillRectangle(Brushes.RoyalBlue, x, fy, penWidth, gh - fy);
                        }
                        x += step;
                    }
                }
                g.DrawLine(Pens.Black, 0f, gh, _bmp.Width, gh);

                //---- X軸メモリ描画 ----
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Far;
                    double memory = _histogram.Range.up;
                    // memory walks the data value from Range.up at the left edge, one memoryStep
                    // per bin.
                    double memoryStep = (_histogram.Range.low - _histogram.Range.up) / _histogram.HIST_SIZE;
                    x = _layoutLeftPadding;      // 横軸の初めと終わりはちょっと余裕を持たせる。・

                    float lastShowX;

                    for (var i = 0; i <= _histogram.HIST_SIZE; i++)
                    {
                        // Finds the bin whose interval [memory, memory + memoryStep) holds maxY
                        // and interpolates inside it. E.g. step 2 px, memoryStep 0.5, memory 10,
                        // maxY 10.25 gives localX = x + 1.
                        if (memory <= maxY && memory + memoryStep > maxY)
                        {
                            float localX = x + (float)((double)step / memoryStep * (maxY - memory));

                            g.DrawLine(Pens.Red, localX, gh, localX, _layoutLabelShift);
                            g.DrawString(FormatMemory(maxY), Font, Brushes.Red, localX, Font.Height, sf);
                        }

                        x += step;
                        memory += memoryStep;
                    }

                    //---- ヒストグラムのメモリを描画 ----
                    memory = _histogram.Range.up;
                    // Starts far to the left so the first tick is always drawn.
                    lastShowX = -9999.9f;
                    x = _layoutLeftPadding;
                    for (var i = 0; i <= _histogram.HIST_SIZE; i++)
                    {
                        // すこし間隔が空くと描画。または最後は強制描画
                        if ((x > lastShowX + _layoutMinLabelInterval && x < (_bmp.Width - _layoutLeftPadding - 50)) || i == _histogram.HIST_SIZE)
                        {
                            g.DrawLine(Pens.Black, x, gh, x, gh + 4f);
                            g.DrawString(FormatMemory(memory), Font, Brushes.Black, x, _bmp.Height, sf);
                            lastShowX = x;
                        }
                        x += step;
                        memory += memoryStep;
                    }
                }
            }
        }

        /// <summary>
        /// Snaps to the nearest multiple of 1/HIST_SIZE and keeps the upper marker at least one bin
        /// left of the lower. E.g. with 100 bins, 0.337 becomes 0.34; if the lower marker is at
        /// 0.30, the result is clamped to 0.29.
        /// </summary>
        private double RoundRatio(Handle source, double rate)
        {
            var targetX = 1.0 / _histogram.HIST_SIZE;
            rate = (int)(rate / targetX + 0.5) * targetX;
            if (source == _upperRuler)
            {
                return MultiImageModel.Clamp(rate, 0, _lowerRuler.Ratio - targetX);
            }
            else
            {
                /* source == _lowerRuler */
                return MultiImageModel.Clamp(rate, _upperRuler.Ratio + targetX, 1);
            }
        }

        /// <summary>
        /// Picks 0, 1 or 2 decimals from the remainder. Binary floating point gives values like 0.3
        /// a nonzero remainder for 0.1, so such values take two digits.
        /// </summary>
        private string FormatMemory(double value)
        {
            if (value % 1 == 0)
            {
                return MultiImageModel.FormatFixed(value, 0);
            }
            else if (value % 0.1 == 0)
            {
                return MultiImageModel.FormatFixed(value, 1);
            }
            else
            {
                return MultiImageModel.FormatFixed(value, 2);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HistogramBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HistogramBox";
            this.Size = new System.Drawing.Size(400, 200);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// ヒストグラム上でのレンジを設定するコントロール。
        /// </summary>
        /// <remarks>
        /// 親のコントロールの下部に余白を入れること。
        /// </remarks>
        private class Handle
        {
            /// <summary>
            /// コントロールのヒットテストできる単位
            /// </summary>
            private const int _rulerUnit = 6;

            /// <summary>
            /// Used for snapping through RoundRatio.
            /// </summary>
            private readonly HistogramBox _owner;

            /// <summary>
            /// Used as a Y coordinate: the top of the marker strip for hit tests and drawing.
            /// </summary>
            private int _baseX;
            /// <summary>
            /// Pixel X positions for ratio 0 and ratio 1; they must differ, because UpdateDrag
            /// divides by their difference.
            /// </summary>
            private int _minX;
            private int _maxX;
            private bool _focused;
            /// <summary>
            /// _focused means hovered and _captured means dragging; _mouseOffset keeps the grab
            /// point so the marker does not jump under the cursor.
            /// </summary>
            private bool _captured;
            private int _mouseOffset;

            private double _ratio = 0.5;
            /// <summary>
            /// Set only in Draw, so hit tests use the position from the last paint.
            /// </summary>
            private int _markX;

            internal Handle(HistogramBox owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// レンジが調整されたときのイベントです。
            /// </summary>
            internal event EventHandler? ValueChanged;

            /// <summary>
            /// 現在のコントロールのレンジです。[0.0, 1.0]
            /// </summary>
            internal double Ratio
            {
                get => _ratio;
                set => _ratio = value;
            }

            /// <summary>
            /// 現在のコントロールの横座標です。
            /// </summary>
            internal int PixelX
            {
                get => _markX;
                private set => _markX = value;
            }

            /// <summary>
            /// Must run before Draw or any dragging, since all positions derive from these bounds.
            /// </summary>
            internal void SetBounds(int minX, int maxX, int baseX)
            {
                _minX = minX;
                _maxX = maxX;
                _baseX = baseX;
            }

            internal void Draw(Graphics g, Color rangeColor)
            {
                // E.g. min 26, max 374, ratio 0.5: 348 * 0.5 + 26 + 0.5 = 200.5, which truncates
                // to 200.
                PixelX = (int)((_maxX - _minX) * Ratio + _minX + 0.5);  // 切り捨て（実数 0.5 を足して切り捨てるのは四捨五入と同じ）

                using (var pen = new Pen(rangeColor, _focused ? 5 : 2))
                {
                    g.DrawLine(pen, PixelX, _baseX + 1, PixelX, _baseX + _rangerHeight - 2);
                }
            }
            /// <summary>
            /// Returns true when a repaint is needed: on every move while captured, or when hover
            /// focus turns on or off. The hover zone is ±6 px around _markX within the strip
            /// height.
            /// </summary>
            internal bool UpdateDrag(Point location)
            {
                if (_captured)
                {
                    var oldRatio = Ratio;
                    // E.g. a grab at 203 on a marker at 200 gives offset -3; moving to 253 asks
                    // for (250 - 26) / 348 ≈ 0.644 before snapping.
                    Ratio = _owner.RoundRatio(this, (location.X + _mouseOffset - _minX) / (double)(_maxX - _minX));
                    // Moves inside one bin snap to the same ratio and raise nothing.
                    if (oldRatio != Ratio)
                    {
                        ValueChanged?.Invoke(this, EventArgs.Empty);
                    }

                    return true;
                }
                else if (location.Y >= _baseX && location.Y <= _baseX + _rangerHeight && _markX - _rulerUnit <= location.X && location.X <= _markX + _rulerUnit)
                {
                    if (!_focused)
                    {
                        _focused = true;
                        return true;
                    }
                }
                else if (_focused)
                {
                    _focused = false;
                    return true;
                }

                return false;
            }

            internal bool EndHover()
            {
                if (_focused && !_captured)
                {
                    _focused = false;
                    return true;
                }

                return false;
            }

            internal bool TryBeginDrag(Point location)
            {
                // Requires hover focus set by an earlier mouse move.
                if (_focused && !_captured)
                {
                    _mouseOffset = _markX - location.X;
                    _captured = true;
                    return true;
                }

                return false;
            }

            internal bool EndDrag(Point location)
            {
                if (_captured)
                {
                    // Capture is cleared first, so UpdateDrag takes the hover branch: the release
                    // point only refreshes focus, and the ratio stays at its last dragged value.
                    _captured = false;
                    UpdateDrag(location);
                    return true;
                }

                return false;
            }
        }
    }
}
