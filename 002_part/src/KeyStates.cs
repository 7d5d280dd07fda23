/*
 * Reads a key's 16-bit state and splits its top bit and lowest bit into a KeyState.
 */
using System.Windows.Forms;

public static class KeyStates
{
    public static KeyState Read(Keys key)
    {
        short state = NativeKeyMethods.GetKeyState((int)key);

        // On a little-endian machine bits[1] is the high byte, so 0x80 there is the sign bit.
        var bits = System.BitConverter.GetBytes(state);
        var isUpper = (bits[1] & 0x80) != 0;
        var isLower = (bits[0] & 0x01) != 0;

        return new KeyState(key, isUpper, isLower);
    }

    public static KeyState Read(int keyCode)
    {
        return Read((Keys)keyCode);
    }
}
