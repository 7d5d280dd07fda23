using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The state of one key as KeyStates.Read reports it: the high byte of the Windows key state
/// (key down) and the low byte (toggled, as for Caps Lock).
/// </summary>
public struct KeyState
{
    public KeyState(Keys key, bool isDown, bool isToggled)
    {
        Key = key;
        IsDown = isDown;
        IsToggled = isToggled;
    }

    public Keys Key { get; }
    public bool IsDown { get; }
    public bool IsToggled { get; }
}

internal static class NativeKeyMethods
{
    [DllImport("user32.dll")]
    public static extern short GetKeyState(int keyCode);
}
