/*
 * Lets the user draw a section line on the main view by clicking, keeps the cloud points that fall
 * in a band of SectionWidth around that line, and shows them in the command window's section view
 * as distance along the line against height. PickAt turns each click into the line ends and
 * _picks. UpdateSection rebuilds the section from those same fields, and the overlay handler draws
 * the line and its band from them. A width change reruns UpdateSection, and the view handlers
 * hooked in OnStart are unhooked when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Msf.Geometry;
using Point = System.Drawing.Point;
using TelneTo.UI;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdShowCrossSection {
		/// <summary>Section view of the command window.</summary>
		private CrossSectionView _lbParallelCrossSectionXorY;
		private C1.Win.C1Input.C1Button button8;
		private C1.Win.C1Input.C1Button button9;
		private C1.Win.C1Input.C1Button button10;
		private Point3 _start;
		private Point3 _end;
		/// <summary>
		/// Number of line ends held: 0 none, 1 only _start, 2 a complete line; UpdateSection and
		/// the overlay handler both read it.
		/// </summary>
		private int _picks;

		public CmdShowCrossSection() {
			InitializeComponent();
			Disposed += CmdShowCrossSection_Disposed;
		}

		/// <summary>Width of the section band, in world units.</summary>
		internal double SectionWidth {
			// The editor keeps this between 0 and 9999.9 with two digits, starting at 1; at 0 only
			// points lying exactly on the line stay in the section.
			get { return doubleEdit1.DoubleValue; }
			set { doubleEdit1.DoubleValue = value; }
		}

		protected override void OnStart() {
			base.OnStart();
			View.MouseClick += View_MouseClick;
			View.OverlayPaint += View_OverlayPaint;
		}

		/// <summary>
		/// The command is disposed when it ends; it stops listening to the view then.
		/// </summary>
		private void CmdShowCrossSection_Disposed(object sender, EventArgs e) {
			if (View != null) {
				View.MouseClick -= View_MouseClick;
				View.OverlayPaint -= View_OverlayPaint;
			}
		}

		private void View_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left && !IsPausing)
				PickAt(e.X, e.Y);
		}

		/// <summary>
		/// Default mode: the first click starts the section line and the second ends it. The other
		/// two modes take one click: a section parallel to the X axis (Alternate) or to the Y axis
		/// (Extra) through the clicked position, across all the points.
		/// </summary>
		internal void PickAt(int x, int y) {
			// Click position in world coordinates; in the two axis modes only one of its
			// coordinates is used.
			Point3 p = ViewCanvas.ToWorld(AppHub.MainWindow.Camera, x, y);
			PointRenderer points = AppHub.MainWindow.Points;
			switch (_drawType) {
				case CrossSectionMode.Default:
					// A third click in Default mode falls to the else branch and starts a new
					// line, so _picks cycles 1, 2, 1, 2.
					if (_picks == 1) {
						_end = p;
						_picks = 2;
					} else {
						_start = p;
						_picks = 1;
					}
					break;
				case CrossSectionMode.Alternate:
					// The line spans the X bounds of all points at the clicked Y, with Z 0;
					// UpdateSection ignores the Z of the ends.
					_start = new Point3(points.Min.X, p.Y, 0);
					_end = new Point3(points.Max.X, p.Y, 0);
					_picks = 2;
					break;
				default:
					_start = new Point3(p.X, points.Min.Y, 0);
					_end = new Point3(p.X, points.Max.Y, 0);
					_picks = 2;
					break;
			}
			UpdateSection();
			View.DrawOverlay();
		}

		/// <summary>
		/// Shows the points whose horizontal distance from the section line is at most half the
		/// width and that lie between its ends, by distance along the line and height.
		/// </summary>
		private void UpdateSection() {
			if (_picks < 2)
				return;
			double lx = _end.X - _start.X, ly = _end.Y - _start.Y;
			double length = Math.Sqrt(lx * lx + ly * ly);
			// Ends at the same place give no direction; returning leaves the previous section
			// shown.
			if (length == 0)
				return;
			double ux = lx / length, uy = ly / length, half = SectionWidth / 2;
			PointRenderer points = AppHub.MainWindow.Points;
			var section = new List<Point3>();
			var colors = new List<Color>();
			for (int i = 0; i < points.Points.Count; i++) {
				Point3 q = points.Points[i];
				double dx = q.X - _start.X, dy = q.Y - _start.Y;
				// along is the projection on the unit direction, across the signed perpendicular
				// distance. Example: start (0,0), end (10,0), width 1: point (3, 0.4) gives along
				// 3 and across -0.4, so it is kept as (3, z); point (12, 0) gives along 12 > 10
				// and is dropped.
				double along = dx * ux + dy * uy, across = dx * uy - dy * ux;
				if (Math.Abs(across) <= half && along >= 0 && along <= length) {
					section.Add(new Point3(along, q.Z, 0));
					// Colours stay index-matched to the kept points, as SetVertexArray expects.
					colors.Add(points.Colors[i]);
				}
			}
			_lbParallelCrossSectionXorY.SetVertexArray(section.ToArray(), colors.ToArray());
		}

		/// <summary>Draws the section line and the edges of its band on the main view.</summary>
		private void View_OverlayPaint(object sender, DrawEventArgs<Graphics> e) {
			if (_picks == 0)
				return;
			MsfView.Camera camera = AppHub.MainWindow.Camera;
			PointF a = ViewCanvas.ToScreen(camera, _start);
			if (_picks == 1) {
				e.Value.DrawEllipse(Pens.Blue, a.X - 4, a.Y - 4, 8, 8);
				return;
			}
			PointF b = ViewCanvas.ToScreen(camera, _end);
			e.Value.DrawLine(Pens.Blue, a, b);
			double dx = b.X - a.X, dy = b.Y - a.Y, len = Math.Sqrt(dx * dx + dy * dy);
			// Both ends on one pixel leave no direction for the band edges, so only the line is
			// drawn.
			if (len == 0)
				return;
			// Offset perpendicular to the line on screen, half the width long once scaled by
			// camera.Scale; adding and subtracting it gives the two dashed band edges.
			float ox = (float)(-dy / len * SectionWidth / 2 * camera.Scale), oy = (float)(dx / len * SectionWidth / 2 * camera.Scale);
			using (Pen pen = new Pen(Color.Blue) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash }) {
				e.Value.DrawLine(pen, a.X + ox, a.Y + oy, b.X + ox, b.Y + oy);
				e.Value.DrawLine(pen, a.X - ox, a.Y - oy, b.X - ox, b.Y - oy);
			}
		}

		private void doubleEdit1_ValueChanged(object sender, EventArgs e) {
			UpdateSection();
			// View may be null here, and then only the redraw is skipped.
			View?.DrawOverlay();
		}

		private void button9_Click(object sender, EventArgs e) {
			SetDrawType(CrossSectionMode.Alternate);
		}

		private void button10_Click(object sender, EventArgs e) {
			SetDrawType(CrossSectionMode.Extra);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.doubleEdit1 = new MDoubleEdit();
			this.label1 = new Label();
			this.label2 = new Label();
			this.button8 = new C1.Win.C1Input.C1Button();
			this.button9 = new C1.Win.C1Input.C1Button();
			this.button10 = new C1.Win.C1Input.C1Button();
			this.c1ThemeController1 = new C1.Win.C1Themes.C1ThemeController();
			this._lbParallelCrossSectionXorY = new CrossSectionView();
			((System.ComponentModel.ISupportInitialize)(this.doubleEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lbParallelCrossSectionXorY)).BeginInit();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Text = "Width";
			//
			// doubleEdit1
			//
			this.doubleEdit1.Digits = 2;
			this.doubleEdit1.MinValue = 0;
			this.doubleEdit1.MaxValue = 9999.9;
			this.doubleEdit1.DoubleValue = 1;
			this.doubleEdit1.Location = new Point(60, 8);
			this.doubleEdit1.Name = "doubleEdit1";
			this.doubleEdit1.Size = new Size(80, 21);
			this.doubleEdit1.ValueChanged += new EventHandler(this.doubleEdit1_ValueChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(146, 12);
			this.label2.Name = "label2";
			this.label2.Text = "m";
			//
			// button8
			//
			this.button8.Location = new Point(8, 36);
			this.button8.Name = "button8";
			this.button8.Size = new Size(90, 24);
			this.button8.Text = "Line";
			this.button8.Click += new EventHandler(this.button8_Click);
			//
			// button9
			//
			this.button9.Location = new Point(104, 36);
			this.button9.Name = "button9";
			this.button9.Size = new Size(90, 24);
			this.button9.Text = "Along X";
			this.button9.Click += new EventHandler(this.button9_Click);
			//
			// button10
			//
			this.button10.Location = new Point(200, 36);
			this.button10.Name = "button10";
			this.button10.Size = new Size(90, 24);
			this.button10.Text = "Along Y";
			this.button10.Click += new EventHandler(this.button10_Click);
			//
			// _lbParallelCrossSectionXorY
			//
			this._lbParallelCrossSectionXorY.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lbParallelCrossSectionXorY.Location = new Point(8, 68);
			this._lbParallelCrossSectionXorY.Name = "_lbParallelCrossSectionXorY";
			this._lbParallelCrossSectionXorY.Size = new Size(384, 224);
			//
			// CmdShowCrossSection
			//
			this.ClientSize = new Size(400, 300);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.doubleEdit1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button9);
			this.Controls.Add(this.button10);
			this.Controls.Add(this._lbParallelCrossSectionXorY);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "CmdShowCrossSection";
			this.ShowInTaskbar = false;
			this.Text = "Cross section";
			((System.ComponentModel.ISupportInitialize)(this.doubleEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lbParallelCrossSectionXorY)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
