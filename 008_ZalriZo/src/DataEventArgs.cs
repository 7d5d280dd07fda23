using System;

/// <summary>
/// Event data carrying one typed value; Value, Data and NewValue are the names the handlers read it by.
/// </summary>
internal class DataEventArgs<T> : EventArgs
{
    private readonly T value;

    internal DataEventArgs(T value)
    {
        this.value = value;
    }

    internal T Value
    {
        get { return value; }
    }

    internal T Data
    {
        get { return value; }
    }

    internal T NewValue
    {
        get { return value; }
    }
}
