using System.Drawing;

namespace MsfPointCloudViewer.ViewSettingsUI {
	/// <summary>
	/// Rows of the view settings panel: each property reads and writes the user's draw settings.
	/// Layout 12 rows are made by the panel (colour button, range edits).
	/// </summary>
	internal partial class ViewSettingsFace {
		[Layout(12)]
		public Color CurrentColor {
			get { return VS.CurrentColor; }
			set { VS.CurrentColor = value; }
		}

		[Layout(5)]
		public bool AutoSize {
			get { return VS.AutoSize; }
			set { VS.AutoSize = value; }
		}

		[Layout(5)]
		public bool ColorTypeNormal {
			get { return VS.ColorType == Overlay.Normal; }
			set { if (value) VS.ColorType = Overlay.Normal; }
		}

		[Layout(5)]
		public bool ColorTypeStretch {
			get { return VS.ColorType == Overlay.Stretch; }
			set { if (value) VS.ColorType = Overlay.Stretch; }
		}

		/// <summary>The stretch range, edited by its two edits.</summary>
		[Layout(12, WidthUnits = 8)]
		public double ColorTypeStretchRange {
			get { return VS.RangeMax - VS.RangeMin; }
		}

		internal Overlay ColorType {
			get { return VS.ColorType; }
		}
	}
}
