using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1Input;

/// <summary>
/// Screen DPI helpers: sizes designed at 96 DPI are scaled by the screen's factor, plus the display
/// names the property grid shows.
/// </summary>
public static class ImageScaler
{
	private static double scaleFactor;

	/// <summary>
	/// Square size of the drop-down button of the control last passed to e.
	/// </summary>
	internal static int ag;

	/// <summary>
	/// Screen DPI divided by 96, read once.
	/// </summary>
	public static double ScaleFactor
	{
		get
		{
			if (scaleFactor == 0)
			{
				using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
					scaleFactor = graphics.DpiX / 96.0;
			}
			return scaleFactor;
		}
	}

	/// <summary>
	/// Stroke width and half size of the expand chevrons.
	/// </summary>
	public static int ArrowSize => Scale(2);

	/// <summary>
	/// Gap between a control and the label beside it.
	/// </summary>
	public static int WordGap => Scale(3);

	public static int Scale(int value) => (int)Math.Round(value * ScaleFactor);

	public static int ScaleIntW(int value) => Scale(value);

	public static void SuspendDrawing(Control control) => control.SuspendLayout();

	public static void ResumeDrawing(Control control)
	{
		control.ResumeLayout(true);
		control.Invalidate(true);
	}

	public static Image ResizeImage(Image image, int width, int height)
	{
		var bitmap = new Bitmap(width, height);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.DrawImage(image, new Rectangle(0, 0, width, height));
		}
		return bitmap;
	}

	/// <summary>
	/// Lets the control take touch input on Windows; elsewhere there is nothing to register.
	/// </summary>
	public static void SetTouchEnable(Control control)
	{
		if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			RegisterTouchWindow(control.Handle, 0);
	}

	[DllImport("user32.dll")]
	private static extern bool RegisterTouchWindow(IntPtr hWnd, uint flags);

	/// <summary>
	/// The DisplayName attribute of the property, else its name.
	/// </summary>
	public static string GetDisplayName(PropertyInfo property)
	{
		var attribute = (DisplayNameAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute));
		return attribute?.DisplayName ?? property.Name;
	}

	public static string GetPropertyDisplayName(PropertyInfo property) => GetDisplayName(property);

	/// <summary>
	/// The DisplayName attribute of the enum member, else the member name.
	/// </summary>
	public static string GetEnumDisplayName(Enum value)
	{
		FieldInfo field = value.GetType().GetField(value.ToString());
		var attribute = field == null ? null : (DisplayNameAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayNameAttribute));
		return attribute?.DisplayName ?? value.ToString();
	}

	/// <summary>
	/// Starts restyling a drop-down control: its drawing is held and its button size measured.
	/// </summary>
	internal static void e(C1DropDownControl control)
	{
		SuspendDrawing(control);
		ag = control.ClientSize.Height;
	}

	/// <summary>
	/// Ends what e started.
	/// </summary>
	internal static void f(C1DropDownControl control) => ResumeDrawing(control);
}
