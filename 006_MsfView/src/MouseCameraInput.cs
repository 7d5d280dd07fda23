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
    /// Modifier flags use the bits 0x4 and 0x8; the middle button flag is also 4.
    /// </summary>
    private const int ShiftFlag = 0x4;
    private const int ControlFlag = 0x8;
    private const int LeftButtonFlag = 1;
    private const int RightButtonFlag = 2;
    private const int MiddleButtonFlag = 4;
    private bool isPressed = false;

    public event EventHandler<MouseEventArgs> MouseDown;

    public event EventHandler<MouseEventArgs> MouseUp;

    public event EventHandler<MouseEventArgs> MouseMove;
}
