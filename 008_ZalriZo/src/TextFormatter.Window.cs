using System;
using System.Windows.Forms;

/// <summary>
/// The window calls the main window makes under the helper's name: a message posted to a window,
/// handled once the current handler has returned, and its drawing held while all its children are
/// shown.
/// </summary>
internal static partial class TextFormatter
{
    internal static void PostMessage(Control control, int msg)
    {
        control.BeginInvoke(new Action(() => SendMessage(control, msg, IntPtr.Zero, IntPtr.Zero)));
    }

    internal static void SuspendDrawing(Control control)
    {
        ImageScaler.SuspendDrawing(control);
    }

    internal static void ResumeDrawing(Control control)
    {
        ImageScaler.ResumeDrawing(control);
    }
}
