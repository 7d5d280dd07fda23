using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Msf.Geometry;
using C1.Win.C1Themes;

using PanelLayout = PropertyGrid;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdMeasureTwoPoints {
		/// <summary>Pixels around the click within which a point is picked.</summary>
		private const int PickRadius = 8;
		private Point3 _first;
		private Point3 _second;

		public CmdMeasureTwoPoints() {
			InitializeComponent();
			_infoTexts = new MeasurementLabels();
			panelLayout.SelectedObject = _infoTexts;
		}

		protected override void OnStart() {
			base.OnStart();
			View.MouseClick += View_MouseClick;
			View.OverlayPaint += View_OverlayPaint;
		}

		protected override void OnExit() {
			base.OnExit();
			View.MouseClick -= View_MouseClick;
			View.OverlayPaint -= View_OverlayPaint;
		}

		private void View_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left && !IsPausing)
				PickAt(e.X, e.Y);
		}

		/// <summary>
		/// Picks the point drawn nearest to the pixel: the first pick (Default phase) sets the first
		/// point, the second (Alternate) the second point and shows the measure (Extra); a pick
		/// after that starts a new measure. A click far from every point is ignored.
		/// </summary>
		internal void PickAt(int x, int y) {
			PointRenderer points = AppHub.MainWindow.Points;
			int index = points.FindNearest(AppHub.MainWindow.Camera, x, y, PickRadius);
			if (index < 0)
				return;
			Point3 p = points.Points[index];
			if (_drawingType == MeasurePhase.Alternate) {
				_second = p;
				_drawingType = MeasurePhase.Extra;
			} else {
				_first = p;
				_drawingType = MeasurePhase.Alternate;
			}
			_infoTexts.Show(_drawingType == MeasurePhase.Extra ? 2 : 1, _first, _second, _drawingType == MeasurePhase.Extra);
			panelLayout.SelectedObject = _infoTexts;
			View.DrawOverlay();
		}

		/// <summary>Marks the picked points and joins them with a dashed line.</summary>
		private void View_OverlayPaint(object sender, DrawEventArgs<Graphics> e) {
			if (_drawingType == MeasurePhase.Default)
				return;
			MsfView.Camera camera = AppHub.MainWindow.Camera;
			PointF a = ViewCanvas.ToScreen(camera, _first);
			e.Value.DrawEllipse(Pens.Red, a.X - 4, a.Y - 4, 8, 8);
			if (_drawingType == MeasurePhase.Extra) {
				PointF b = ViewCanvas.ToScreen(camera, _second);
				e.Value.DrawEllipse(Pens.Red, b.X - 4, b.Y - 4, 8, 8);
				using (Pen pen = new Pen(Color.Red) { DashStyle = DashStyle.Dash })
					e.Value.DrawLine(pen, a, b);
			}
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelLayout = new PanelLayout();
			this.c1ThemeController1 = new C1ThemeController();
			this.SuspendLayout();
			//
			// panelLayout
			//
			this.panelLayout.Dock = DockStyle.Fill;
			this.panelLayout.Name = "panelLayout";
			//
			// CmdMeasureTwoPoints
			//
			this.ClientSize = new Size(240, 300);
			this.Controls.Add(this.panelLayout);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "CmdMeasureTwoPoints";
			this.ShowInTaskbar = false;
			this.Text = "Measure two points";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Texts of the measure, shown as read-only rows: the picked point number, its position,
		/// and between the two points the segment length, dx, dy, dz, the horizontal distance dh
		/// and the slope dl (dz over dh, in percent).
		/// </summary>
		private partial class MeasurementLabels {
			[System.ComponentModel.ReadOnly(true)] public string Point => _pointText;
			[System.ComponentModel.ReadOnly(true)] public string Pos => _posText;
			[System.ComponentModel.ReadOnly(true)] public string X => _xText;
			[System.ComponentModel.ReadOnly(true)] public string Y => _yText;
			[System.ComponentModel.ReadOnly(true)] public string Z => _zText;
			[System.ComponentModel.ReadOnly(true)] public string SegmentLength => _segmentLengthText;
			[System.ComponentModel.ReadOnly(true)] public string Dx => _dxText;
			[System.ComponentModel.ReadOnly(true)] public string Dy => _dyText;
			[System.ComponentModel.ReadOnly(true)] public string Dz => _dzText;
			[System.ComponentModel.ReadOnly(true)] public string Dh => _dhText;
			[System.ComponentModel.ReadOnly(true)] public string Dl => _dlText;

			internal void Show(int number, Point3 first, Point3 second, bool both) {
				Point3 p = number == 1 ? first : second;
				_pointText = number.ToString(CultureInfo.InvariantCulture);
				_posText = F(p.X) + ", " + F(p.Y) + ", " + F(p.Z);
				_xText = F(p.X);
				_yText = F(p.Y);
				_zText = F(p.Z);
				double dx = second.X - first.X, dy = second.Y - first.Y, dz = second.Z - first.Z;
				double dh = Math.Sqrt(dx * dx + dy * dy);
				_segmentLengthText = both ? F(Math.Sqrt(dx * dx + dy * dy + dz * dz)) : string.Empty;
				_dxText = both ? F(dx) : string.Empty;
				_dyText = both ? F(dy) : string.Empty;
				_dzText = both ? F(dz) : string.Empty;
				_dhText = both ? F(dh) : string.Empty;
				_dlText = both && dh > 0 ? F(dz / dh * 100) : string.Empty;
			}

			private static string F(double value) => value.ToString("F3", CultureInfo.InvariantCulture);
		}
	}
}
