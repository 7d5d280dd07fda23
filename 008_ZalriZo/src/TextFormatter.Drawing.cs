using System.Windows.Forms;

/// <summary>
/// The window calls the panels make under the helper's name: holding a control's drawing while
/// several of its children change (TelneTo's ImageScaler does the work), and the capture release
/// and message that let a borderless window be dragged by its caption area.
/// </summary>
internal static partial class TextFormatter
{
    internal static void BeginUpdate(Control control)
    {
        ImageScaler.SuspendDrawing(control);
    }

    internal static void EndUpdate(Control control)
    {
        ImageScaler.ResumeDrawing(control);
    }

    /// <summary>
    /// Ends the mouse capture of the control that holds it, as the native call does.
    /// </summary>
    internal static void ReleaseCapture()
    {
        Form form = Form.ActiveForm;
        Control holder = form == null ? null : FindCapture(form);
        if (holder != null)
        {
            holder.Capture = false;
        }
    }

    /// <summary>
    /// Hands the message to the control's own message handling, as the native call does.
    /// </summary>
    internal static void SendMessage(Control control, int msg, System.IntPtr wParam, System.IntPtr lParam)
    {
        Message message = Message.Create(control.Handle, msg, wParam, lParam);
        control.WindowTarget.OnMessage(ref message);
    }

    private static Control FindCapture(Control control)
    {
        if (control.Capture)
        {
            return control;
        }
        foreach (Control child in control.Controls)
        {
            Control holder = FindCapture(child);
            if (holder != null)
            {
                return holder;
            }
        }
        return null;
    }
}
