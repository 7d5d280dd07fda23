using System;
using System.Windows.Forms;

public class MouseCameraInput
{
    /// <summary>
    /// The move threshold is larger than the click threshold, 4 against 2.
    /// </summary>
    private const int MoveThreshold = 4;
    private const int ClickThreshold = 2;
    /// <summary>
    /// Modifier flags use the bits 0x4 and 0x8; the middle button flag is 0x10.
    /// </summary>
    private const int ShiftFlag = 0x4;
    private const int ControlFlag = 0x8;
    private const int LeftButtonFlag = 1;
    private const int RightButtonFlag = 2;
    private const int MiddleButtonFlag = 0x10;
    private bool isPressed = false;
    private System.Drawing.Point pressedAt;

    public event EventHandler<MouseEventArgs> MouseDown;

    public event EventHandler<MouseEventArgs> MouseUp;

    public event EventHandler<MouseEventArgs> MouseMove;

    /// <summary>
    /// Decodes the mouse button and move messages and raises the matching event. Returns true only
    /// for a move of less than MoveThreshold pixels from the press point while a button is held,
    /// so that jitter never starts a drag; every other message goes on to the control.
    /// </summary>
    public bool ProcessMessage(Control control, ref Message m)
    {
        MouseButtons button;
        switch (m.Msg)
        {
            case 0x0200: // WM_MOUSEMOVE
            {
                int flags = (int)(long)m.WParam;
                var args = new MouseEventArgs(ButtonsOf(flags), 0, (short)((long)m.LParam & 0xFFFF), (short)(((long)m.LParam >> 16) & 0xFFFF), 0);
                if (isPressed && Math.Abs(args.X - pressedAt.X) < MoveThreshold && Math.Abs(args.Y - pressedAt.Y) < MoveThreshold)
                {
                    return true;
                }
                MouseMove?.Invoke(control, args);
                return false;
            }
            case 0x0201: button = MouseButtons.Left; break; // WM_LBUTTONDOWN
            case 0x0204: button = MouseButtons.Right; break; // WM_RBUTTONDOWN
            case 0x0207: button = MouseButtons.Middle; break; // WM_MBUTTONDOWN
            case 0x0202: // WM_LBUTTONUP
            case 0x0205: // WM_RBUTTONUP
            case 0x0208: // WM_MBUTTONUP
            {
                button = m.Msg == 0x0202 ? MouseButtons.Left : m.Msg == 0x0205 ? MouseButtons.Right : MouseButtons.Middle;
                isPressed = false;
                MouseUp?.Invoke(control, new MouseEventArgs(button, 1, (short)((long)m.LParam & 0xFFFF), (short)(((long)m.LParam >> 16) & 0xFFFF), 0));
                return false;
            }
            default:
                return false;
        }
        isPressed = true;
        pressedAt = new System.Drawing.Point((short)((long)m.LParam & 0xFFFF), (short)(((long)m.LParam >> 16) & 0xFFFF));
        MouseDown?.Invoke(control, new MouseEventArgs(button, 1, pressedAt.X, pressedAt.Y, 0));
        return false;
    }

    private static MouseButtons ButtonsOf(int flags)
    {
        MouseButtons buttons = MouseButtons.None;
        if ((flags & LeftButtonFlag) != 0) { buttons |= MouseButtons.Left; }
        if ((flags & RightButtonFlag) != 0) { buttons |= MouseButtons.Right; }
        if ((flags & MiddleButtonFlag) != 0) { buttons |= MouseButtons.Middle; }
        return buttons;
    }
}
