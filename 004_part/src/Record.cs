/// <summary>
/// A plain mutable record of label, scale, offset, limit, integer index and timestamp. Each
/// property reads and writes its backing field directly. Label starts as an empty string rather
/// than null.
/// </summary>
public class Record
{
    private double scale;
    private double offset;
    private double limit;
    private int index;
    private long timestamp;

    public string Label
    {
        get { return label; }
        set { label = value; }
    }

    public double Scale
    {
        get { return scale; }
        set { scale = value; }
    }

    public double Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    public double Limit
    {
        get { return limit; }
        set { limit = value; }
    }

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public long Timestamp
    {
        get { return timestamp; }
        set { timestamp = value; }
    }

    private string label = string.Empty;
}
