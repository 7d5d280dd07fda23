using System;

/// <summary>
/// Carries the drawing surface of an overlay paint pass.
/// </summary>
public class DrawEventArgs<T> : EventArgs
{
    public DrawEventArgs(T value)
    {
        this.Value = value;
    }

    public T Value { get; }
}
