/*
 * A tree node for one stored block: it holds column, row, file offset and byte length, a table of
 * four ints indexed by Axis, a parent link and a child list that grows. AddChild appends children
 * and GetChild reads them back by position.
 */
using System;

public class Block
{
    /// <summary>
    /// Four slots, indexed by the Axis value cast to byte in GetValue and SetValue, so an Axis
    /// whose value is outside 0..3 throws.
    /// </summary>
    private readonly int[] size;
    private Block[] node;
    /// <summary>
    /// Number of filled child slots; node stays null until the first AddChild.
    /// </summary>
    private byte count;

    private readonly int column;
    private readonly int row;
    private readonly long offset;
    private readonly long byteLength;

    private Block parent;
    private int mark;

    public Block(int column, int row, long offset, long byteLength)
    {
        this.size = new int[4];
        this.column = column;
        this.row = row;
        this.offset = offset;
        this.byteLength = byteLength;
    }

    public int Column => column;
    public int Row => row;
    public long Offset => offset;
    public long ByteLength => byteLength;
    public Block Parent
    {
        get { return parent; }
        set { parent = value; }
    }

    internal int Mark
    {
        get { return mark; }
        set { mark = value; }
    }

    public Block GetChild(int index)
    {
        // A position at or past count returns null instead of throwing. This also covers a block
        // with no children, where count is 0 and node is null.
        return index >= count ? null : node[index];
    }

    public int GetValue(Axis dimension = Axis.X)
    {
        return size[(byte)dimension];
    }

    public void SetValue(Axis dimen, int value)
    {
        this.size[(byte)dimen] = value;
    }

    public int GetByteOffset(PointField field)
    {
        // With no field the result is padding times Row; otherwise the field's offset is added
        // first, e.g. padding 4, field offset 8, Row 3 gives (4 + 8) * 3 = 36.
        if (field == null)
            return BlockArchive.HeaderPadding * Row;

        return (BlockArchive.HeaderPadding + field.Offset) * Row;
    }

    public override string ToString()
    {
        return string.Format("X : {0}, Y : {1}, HashCode : {2}", (object)Column, (object)Row, (object)Offset);
    }

    internal void AddChild(Block subtree)
    {
        // Each add allocates an array one longer and copies the old children across, so the array
        // length always equals count.
        var subs = new Block[count + 1];
        node?.CopyTo(subs, 0);
        subs[count++] = subtree;
        node = subs;
    }
}
