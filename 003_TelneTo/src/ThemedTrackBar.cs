/*
 * A track bar that takes over drawing of its thumb through Win32 custom draw. WndProc lets the
 * base control handle each message first, then answers reflected NM_CUSTOMDRAW notifications by
 * asking for per-item notifications. It paints the thumb itself, using Palette colors and a
 * pressed color taken from a C1 theme through ThemeChanged. When ShowThemedBorder is on, it also
 * suppresses the tick marks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1Themes;

public class ThemedTrackBar : TrackBar
{
	/// <summary>
	/// Holds the default Color value until ThemeChanged receives a non-null theme.
	/// </summary>
	private Color pressedColor;

	private bool showThemedBorder = false;

	[Category("Appearance")]
	[DefaultValue(false)]
	public bool ShowThemedBorder
	{
		get
		{
			return showThemedBorder;
		}
		set
		{
			showThemedBorder = value;
		}
	}

	public void ThemeChanged(object theme)
	{
		if (theme != null)
		{
			C1Theme val = theme as C1Theme;
			pressedColor = val.GetColor(ResourceStrings.a(8019));
		}
	}

	protected override void WndProc(ref Message m)
	{
		base.WndProc(ref m);
		// Only reflected WM_NOTIFY messages carrying NM_CUSTOMDRAW (-12 as an unsigned value) are
		// handled; all other messages keep the base result.
		if (m.Msg != NativeMethods.WmReflect + NativeMethods.WmNotify || ((NativeMethods.NmHeader)m.GetLParam(typeof(NativeMethods.NmHeader))).Code != NativeMethods.NmCustomDraw)
		{
			return;
		}
		NativeMethods.PaintInfo customDraw = (NativeMethods.PaintInfo)m.GetLParam(typeof(NativeMethods.PaintInfo));
		switch (customDraw.DrawStage)
		{
		case NativeMethods.CddsPrePaint:
			// Returning CDRF_NOTIFYITEMDRAW makes the control send a separate item pre-paint
			// notification for each part.
			m.Result = (IntPtr)NativeMethods.CdrfNotifyItemDraw;
			break;
		// Item pre-paint is the item flag 65536 combined with pre-paint 1. By field position,
		// ItemState holds the item spec, for which the track bar uses 1 for tick marks and 2 for
		// the thumb. Any other part draws normally.
		case NativeMethods.CdItemPrePaint:
			if (customDraw.ItemState == (IntPtr)1)
			{
				if (ShowThemedBorder)
				{
					// With ShowThemedBorder on, the tick marks are not drawn at all.
					m.Result = (IntPtr)NativeMethods.CdrfSkipDefault;
				}
				else
				{
					m.Result = (IntPtr)NativeMethods.CdrfDoDefault;
				}
			}
			else if (customDraw.ItemState == (IntPtr)2)
			{
				using (Graphics graphics = Graphics.FromHdc(customDraw.Hdc))
				{
					Rectangle rect = new Rectangle(customDraw.Rect.Left, customDraw.Rect.Top, customDraw.Rect.Right - customDraw.Rect.Left, customDraw.Rect.Bottom - customDraw.Rect.Top);
					// By field position, EraseFlag holds the item state, and a value of exactly 1,
					// the selected bit alone, is passed as pressed.
					DrawThumb(graphics, rect, customDraw.EraseFlag == 1);
				}
				m.Result = (IntPtr)NativeMethods.CdrfSkipDefault;
			}
			else
			{
				m.Result = (IntPtr)NativeMethods.CdrfDoDefault;
			}
			break;
		}
	}

	private void DrawThumb(Graphics graphics, Rectangle bounds, bool pressed)
	{
		// Hover is checked against the current cursor position. Example: bounds of 11 by 21 give
		// an outline of 10 by 20, which covers the full 11 by 21 pixels, and a fill of 9 by 19
		// starting one pixel in.
		bool hot = bounds.Contains(PointToClient(Cursor.Position));
		Rectangle border = bounds;
		border.Width = border.Width - 1;
		border.Height--;
		bounds.Inflate(-1, -1);
		// Disabled takes precedence over pressed, and pressed over hover.
		if (!base.Enabled)
		{
			graphics.FillRectangle(Palette.DarkestBrush, bounds);
		}
		else if (pressed)
		{
			using (SolidBrush brush = new SolidBrush(pressedColor))
			{
				graphics.FillRectangle(brush, bounds);
			}
		}
		else if (hot)
		{
			graphics.FillRectangle(Palette.SilverBrush, bounds);
		}
		else
		{
			graphics.FillRectangle(Palette.LightGrayBrush, bounds);
		}
		using (Pen pen = new Pen(Palette.Dark))
		{
			graphics.DrawRectangle(pen, border);
		}
	}

	private static class NativeMethods
	{
		internal const uint WmReflect = 8192u;

		internal const uint WmNotify = 78u;

		internal const uint NmCustomDraw = 4294967284u;

		internal const uint CddsPrePaint = 1u;

		internal const uint CdItemPrePaint = 65537u;

		internal const uint CdPrePaint = 1u;

		internal const uint CddsPostPaint = 2u;

		internal const uint CdrfDoDefault = 0u;

		internal const uint CdrfSkipDefault = 4u;

		internal const uint CdrfNotifyItemDraw = 32u;

		internal const uint CdNotifyFlag = 1u;

		/// <summary>
		/// The sequential layouts follow the field order of NMHDR and NMCUSTOMDRAW, and the IntPtr
		/// fields follow the pointer size of the process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct NmHeader
		{
			internal IntPtr HwndFrom;

			internal IntPtr IdFrom;

			internal uint Code;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct NativeRect
		{
			internal int Left;

			internal int Top;

			internal int Right;

			internal int Bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct PaintInfo
		{
			internal NmHeader Header;

			internal uint DrawStage;

			internal IntPtr Hdc;

			internal NativeRect Rect;

			internal IntPtr ItemState;

			internal uint EraseFlag;

			internal IntPtr ItemParam;
		}
	}
}
