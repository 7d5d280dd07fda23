/*
 * A check box that paints itself. It first draws the parent's background behind itself, then a
 * square box, then the text. The box fill turns light gray while the mouse is over it, and the box
 * holds a check mark when checked or a filled square when indeterminate. The box and text
 * rectangles are read once, on the first paint, through reflection into the base class's
 * non-public layout data. Mouse moves test against the box rectangle to switch hovering.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

public class CustomCheckBox : CheckBox
{
	private bool hovering = false;

	private Rectangle checkBounds = Rectangle.Empty;

	private Rectangle textBounds = Rectangle.Empty;

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		// The test includes both edges, so before the first paint, while checkBounds is empty,
		// only the point (0, 0) counts as inside.
		bool flag = e.X >= checkBounds.X && e.Y >= checkBounds.Y && e.X <= checkBounds.Right && e.Y <= checkBounds.Bottom;
		if (hovering != flag)
		{
			hovering = flag;
			Invalidate();
		}
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		if (hovering)
		{
			hovering = false;
			Invalidate();
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		// Layout is read only while checkBounds is empty, so later size or font changes keep the
		// rectangles from the first paint.
		if (checkBounds.IsEmpty)
		{
			UpdateLayoutBounds(e);
		}
		PaintParentBackground(e);
		DrawCheckBox(e.Graphics, checkBounds.Width);
		TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, Enabled ? ForeColor : Palette.NeutralGray, TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
	}

	private void PaintParentBackground(PaintEventArgs e)
	{
		if (Parent == null)
		{
			return;
		}
		// The transform shifts drawing into the parent's coordinates and the clip is offset to
		// match, so the parent paints the area it has under this control. The container then
		// restores the transform.
		GraphicsContainer container = e.Graphics.BeginContainer();
		e.Graphics.TranslateTransform(-Left, -Top);
		Rectangle clipRectangle = e.ClipRectangle;
		clipRectangle.Offset(Left, Top);
		using (PaintEventArgs parentArgs = new PaintEventArgs(e.Graphics, clipRectangle))
		{
			InvokePaintBackground(Parent, parentArgs);
			InvokePaint(Parent, parentArgs);
		}
		e.Graphics.EndContainer(container);
	}

	private void DrawCheckBox(Graphics graphics, int size)
	{
		int num = 1;
		// Example: a 13-pixel box in a control 17 pixels high gives a top of 2 and an outline of
		// (1, 2, 12, 12), which covers 13 by 13 pixels. The fill inside it is (2, 3, 11, 11).
		int num2 = (Height - size) / 2;
		Point point = new Point(num, num2);
		Rectangle val = new Rectangle(point, new Size(size - 1, size - 1));
		graphics.DrawRectangle(Focused ? Palette.AccentPen : Palette.GrayPen, val);
		val.Inflate(-1, -1);
		Brush background = ((!hovering) ? Palette.PaperBrush : Palette.LightGrayBrush);
		Rectangle val3 = new Rectangle(val.X, val.Y, val.Width + 1, val.Height + 1);
		graphics.FillRectangle(background, val3);
		if (CheckState == CheckState.Unchecked)
		{
			return;
		}
		// The stroke is a fifth of the inner width, and the mark is inset by half the stroke
		// rounded up. Width 10 gives stroke 2 and inset 1, leaving (3, 4, 8, 8).
		int num3 = val.Width / 5;
		int num4 = (int)Math.Ceiling((double)num3 / 2.0);
		val.Inflate(-num4, -num4);
		if (CheckState == CheckState.Checked)
		{
			using (Pen pen = new Pen(Enabled ? Palette.Ink : Palette.NeutralGray, num3))
			{
				// For width 8 the short leg is 2 and the long leg 6, giving the points (3, 9), (5,
				// 11) and (11, 5).
				int num5 = val.Width / 3;
				int num6 = val.Width - num5;
				int num7 = val.Top + (val.Height - num6) / 2;
				int num8 = num7 + num6;
				Point[] points = new Point[3]
				{
					new Point(val.Left, num8 - num5),
					new Point(val.Left + num5, num8),
					new Point(val.Left + num5 + num6, num7)
				};
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.DrawLines(pen, points);
				graphics.SmoothingMode = SmoothingMode.Default;
			}
			return;
		}
		if (CheckState != CheckState.Indeterminate)
		{
			return;
		}
		// The indeterminate square is inset once more, so in the example it fills (4, 5, 7, 7).
		val.Inflate(-num4, -num4);
		graphics.FillRectangle(Enabled ? Palette.InkBrush : Palette.GrayBrush, val.X, val.Y, val.Width + 1, val.Height + 1);
	}

	private void UpdateLayoutBounds(PaintEventArgs e)
	{
		// Walks a chain of non-public members starting at a ButtonBase property, passing the paint
		// arguments to the first method. It then copies two Rectangle fields of the last object
		// into checkBounds and textBounds.
		object value = typeof(ButtonBase).GetProperty(ResourceStrings.a(7999), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this, null);
		object value2 = value.GetType().GetMethod(ResourceStrings.a(7975), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, new object[1] { e });
		object value3 = value2.GetType().GetMethod(ResourceStrings.a(7975), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value2, null);
		FieldInfo field = value3.GetType().GetField(ResourceStrings.a(7980), BindingFlags.Instance | BindingFlags.NonPublic);
		checkBounds = (Rectangle)field.GetValue(value3);
		field = value3.GetType().GetField(ResourceStrings.a(7952), BindingFlags.Instance | BindingFlags.NonPublic);
		textBounds = (Rectangle)field.GetValue(value3);
	}
}
