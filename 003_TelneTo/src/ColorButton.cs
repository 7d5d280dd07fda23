/*
 * A button whose face shows a chosen color, and clicking it opens a color dialog to change that
 * color. Pressing the left mouse button sets a flag that draws a focus rectangle inside the border
 * until release. A confirmed new color repaints the button and raises ColorChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class ColorButton : Button
{
	private bool pressed = false;

	private Color selectedColor = Color.Black;

	public Color SelectedColor
	{
		get
		{
			return selectedColor;
		}
		set
		{
			selectedColor = value;
		}
	}

	public event EventHandler ColorChanged;

	protected override void OnPaint(PaintEventArgs e)
	{
		Graphics graphics = e.Graphics;
		Rectangle clientRectangle = ClientRectangle;
		// When disabled, the face takes the parent's background color so the swatch disappears,
		// which needs Parent to be set by the time it paints.
		Color val = (Enabled ? SelectedColor : Parent.BackColor);
		using (Brush brush = new SolidBrush(val))
		{
			graphics.FillRectangle(brush, clientRectangle);
		}
		// Shrinking by one keeps the outline inside the control, since DrawRectangle covers Width
		// + 1 by Height + 1 pixels.
		clientRectangle.Width--;
		clientRectangle.Height--;
		graphics.DrawRectangle(Palette.GrayPen, clientRectangle);
		if (pressed)
		{
			clientRectangle.X++;
			clientRectangle.Y++;
			clientRectangle.Width--;
			clientRectangle.Height--;
			ControlPaint.DrawFocusRectangle(graphics, clientRectangle);
		}
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (e.Button == MouseButtons.Left)
		{
			pressed = true;
			Refresh();
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (e.Button == MouseButtons.Left)
		{
			pressed = false;
			Invalidate();
		}
	}

	protected override void OnClick(EventArgs e)
	{
		using (ColorPickerDialog dialog = new ColorPickerDialog())
		{
			dialog.an = SelectedColor;
			// ColorChanged fires only on OK and only when dialog.an differs from the color
			// assigned to it before the dialog opened.
			if (dialog.ShowDialog() == DialogResult.OK && SelectedColor != dialog.an)
			{
				SelectedColor = dialog.an;
				Invalidate();
				ColorChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
