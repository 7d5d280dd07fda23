/*
 * A non-selectable label bound to another control. It mirrors that control's Enabled state and
 * height through event handlers, and a mouse-up on the label moves focus to the linked control. A
 * double-click copies the label's text to the clipboard, joined with the linked control's text
 * when there is any. SetLinkedControl moves the event subscriptions from the old control to the
 * new one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class LinkedLabel : Control
{
	private Control linkedControl = null;

	private int heightOffset = 0;

	private bool syncEnabled = true;

	private bool syncHeight = true;

	public Control LinkedControl
	{
		get
		{
			return linkedControl;
		}
		set
		{
			SetLinkedControl(value);
		}
	}

	[Category("Appearance")]
	[DefaultValue(true)]
	public bool SyncEnabled
	{
		get
		{
			return syncEnabled;
		}
		set
		{
			syncEnabled = value;
		}
	}

	[Category("Appearance")]
	[DefaultValue(true)]
	public bool SyncHeight
	{
		get
		{
			return syncHeight;
		}
		set
		{
			syncHeight = value;
		}
	}

	[Category("Appearance")]
	[DefaultValue(0)]
	public int HeightOffset
	{
		get
		{
			return heightOffset;
		}
		set
		{
			heightOffset = value;
		}
	}

	public LinkedLabel()
	{
		SetStyle(ControlStyles.Selectable, false);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Graphics graphics = e.Graphics;
		// With SyncHeight on and a linked control set, text is laid out against the linked
		// control's height minus one pixel, not against this label's own height.
		Rectangle val = new Rectangle(0, 0, base.Width, ((!SyncHeight) ? base.Height : ((LinkedControl != null) ? LinkedControl.Height : base.Height)) - 1);
		// Text is forced onto one line when the area is under two measured lines: a line height of
		// 15 pixels makes any area below 30 pixels single-line.
		bool flag = val.Height < graphics.MeasureString(Text, Font).Height * 2f;
		TextRenderer.DrawText(graphics, Text, Font, val, base.Enabled ? Palette.Ink : Palette.NeutralGray, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | (flag ? TextFormatFlags.SingleLine : TextFormatFlags.Default));
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (linkedControl != null)
		{
			linkedControl.Focus();
		}
	}

	protected override void OnMouseDoubleClick(MouseEventArgs e)
	{
		base.OnMouseDoubleClick(e);
		// With no linked control, or with empty linked text, only the label's own text is copied,
		// and nothing is copied when that is empty too.
		if (linkedControl == null || string.IsNullOrEmpty(linkedControl.Text))
		{
			if (!string.IsNullOrEmpty(Text))
			{
				Clipboard.SetText(Text);
			}
			return;
		}
		Clipboard.SetText(Text + ResourceStrings.a(7997) + linkedControl?.Text);
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		Invalidate();
	}

	protected override void OnEnabledChanged(EventArgs e)
	{
		base.OnEnabledChanged(e);
		Invalidate();
	}

	private void SetLinkedControl(Control control)
	{
		if (LinkedControl != control)
		{
			// Handlers are removed from the old control first, so it no longer drives this label.
			if (linkedControl != null)
			{
				linkedControl.EnabledChanged -= OnLinkedEnabledChanged;
				linkedControl.SizeChanged -= OnLinkedSizeChanged;
			}
			if (control != null)
			{
				AutoSize = false;
				Enabled = control.Enabled;
				if (SyncHeight)
				{
					// This first sync copies the height without HeightOffset; only later size
					// changes of the linked control add the offset.
					Height = control.Height;
				}
				control.EnabledChanged += OnLinkedEnabledChanged;
				control.SizeChanged += OnLinkedSizeChanged;
			}
			linkedControl = control;
		}
	}

	private void OnLinkedEnabledChanged(object sender, EventArgs e)
	{
		if (SyncEnabled)
		{
			Enabled = linkedControl.Enabled;
		}
	}

	private void OnLinkedSizeChanged(object sender, EventArgs e)
	{
		if (SyncHeight)
		{
			// Example: a linked control 20 pixels high with an offset of 3 makes the label 23
			// pixels high once the linked control resizes.
			Height = linkedControl.Height + HeightOffset;
		}
	}
}
