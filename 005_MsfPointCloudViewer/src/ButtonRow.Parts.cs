using System.Drawing;
using System.Windows.Forms;

internal partial class ButtonRow {
	/// <summary>The button is c_buttonWidth pixels high, with the row spacing above and below.</summary>
	public int CalcHeight() {
		_button.Height = c_buttonWidth;
		return _button.Height + Owner.RowSpacing * 2;
	}

	internal partial class PressTrackingButton {
		private Color _color;

		/// <summary>Colour shown on the button.</summary>
		internal Color Color {
			get { return _color; }
			set { _color = value; Invalidate(); }
		}

		/// <summary>Paints the colour inside the button face, shifted by one pixel while pressed.</summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			int shift = _buttonPressed ? 1 : 0;
			using (SolidBrush brush = new SolidBrush(_color))
				e.Graphics.FillRectangle(brush, 4 + shift, 4 + shift, Width - 9, Height - 9);
		}
	}
}
