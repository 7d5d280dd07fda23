/*
 * Combines a KeyPart and a SecondaryKeyPart into one byte-packed value type. Its operators and
 * Equals all defer to Eq, and its hash XORs both parts.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public readonly partial struct PairKey
{
    public PairKey(in KeyPart key, in SecondaryKeyPart secondaryKey)
    {
        (this.key, this.secondaryKey) = (key, secondaryKey);
    }

    public static bool operator ==(in PairKey left, in PairKey right) => left.Eq(right);
    public static bool operator !=(in PairKey left, in PairKey right) => !left.Eq(right);
    public override bool Equals(object obj) { if (!(obj is PairKey)) return false; ref readonly var l = ref this; var r = (PairKey)obj; return l.Eq(r); }
    public override int GetHashCode() => unchecked(key.GetHashCode() ^ secondaryKey.GetHashCode());

    static PairKey()
    {
        // Pack = 1 places the parts with no alignment padding between them.
        SizeInBytes = Marshal.SizeOf(typeof(PairKey));
    }
}
