/*
 * Pairs a KeyPart with a colour in a sequentially laid-out value type. A System.Drawing Color is
 * first converted through ColorValue.FromColor. Equality goes through Eq, and the marshaled size
 * is measured once per type.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public readonly partial struct ColoredKey
{
    public ColoredKey(in KeyPart key, ColorValue color)
    {
        (this.key, this.color) = (key, color);
    }

    public ColoredKey(in KeyPart key, Color color)
    {
        this.key = key;
        this.color = ColorValue.FromColor(color);
    }

    public static bool operator ==(in ColoredKey left, in ColoredKey right) => left.Eq(right);
    public static bool operator !=(in ColoredKey left, in ColoredKey right) => !left.Eq(right);
    /// <summary>
    /// Boxed values of any other type compare unequal, and a boxed ColoredKey is unboxed into a
    /// copy before Eq.
    /// </summary>
    public override bool Equals(object obj) { if (!(obj is ColoredKey)) return false; ref readonly var l = ref this; var r = (ColoredKey)obj; return l.Eq(r); }
    public override int GetHashCode() => unchecked(key.GetHashCode() ^ color.GetHashCode());

    static ColoredKey()
    {
        // Under Pack = 4 this size may include padding between or after the two parts.
        SizeInBytes = Marshal.SizeOf(typeof(ColoredKey));
    }
}
