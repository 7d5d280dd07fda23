/*
 * Command window for measuring between two points. It tracks the current measure phase, which
 * starts at Default, and holds designer components that Dispose releases before the base form. It
 * also keeps a nested set of label strings for a point, its position, X/Y/Z, the segment length
 * and the DX/DY/DZ/DH/DL differences.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel;

using C1.Win.C1Themes;
using MsfView;
using C1.Win.C1Command;

using PanelLayout = PropertyGrid;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdMeasureTwoPoints : CmdForm {
		private enum MeasurePhase {
			Default,
			Alternate,
			Extra
		}

		#region Fields
		private MeasurePhase _drawingType = MeasurePhase.Default;
		private System.ComponentModel.IContainer components;
		private PanelLayout panelLayout;
		private C1ThemeController c1ThemeController1;

		private readonly MeasurementLabels _infoTexts;
		#endregion Fields
		
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private partial class MeasurementLabels {
			private string _pointText;
			private string _posText;
			private string _xText;
			private string _yText;
			private string _zText;
			private string _segmentLengthText;
			private string _dxText;
			private string _dyText;
			private string _dzText;
			private string _dhText;
			private string _dlText;
		}
	}
}
