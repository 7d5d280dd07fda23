/// <summary>
/// Holds one time span as start and end tick values plus an enabled flag. Label builds display text
/// by formatting both ticks with FileTimeHelper and joining them with resource string 38365.
/// </summary>
class SegmentRange
{
    private bool _hasWeight;
    private long _startTime;
    private long _endTime;

    public SegmentRange(bool isEnabled, long startTicks, long endTicks)
    {
        this.IsEnabled = isEnabled;
        this.StartTicks = startTicks;
        this.EndTicks = endTicks;
    }
    public bool IsEnabled
    {
        get { return _hasWeight; }
        set { _hasWeight = value; }
    }

    public string Label
    {
        get
        {
            return FileTimeHelper.FormatFileTimeCustom(this.StartTicks) + ResourceStrings.GetString(38365) + FileTimeHelper.FormatFileTimeCustom(this.EndTicks);
        }
    }
    internal long StartTicks
    {
        get { return _startTime; }
        set { _startTime = value; }
    }

    internal long EndTicks
    {
        get { return _endTime; }
        set { _endTime = value; }
    }
}
