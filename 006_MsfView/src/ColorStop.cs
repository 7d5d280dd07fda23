public readonly partial struct ColorStop
{
    private readonly double position;

    public double Position
    {
        get
        {
            return this.position;
        }
    }

    /// <summary>
    /// Two stops are equal only when both position and colour match. The in parameters avoid
    /// copying the struct.
    /// </summary>
    public static bool operator ==(in ColorStop left, in ColorStop right)
    {
        return left.Position == right.Position && left.Color == right.Color;
    }

    public static bool operator !=(in ColorStop left, in ColorStop right)
    {
        // Exact negation of ==, written out by De Morgan's law.
        return left.Position != right.Position || left.Color != right.Color;
    }

    public override int GetHashCode()
    {
        // Multiplication binds tighter than ^, so the position hash is scaled by 397 before it is
        // XORed with the colour hash.
        return this.Position.GetHashCode() * 397 ^ this.Color.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("[Value={0}, Code={1}]", this.Position, this.Color);
    }
}
