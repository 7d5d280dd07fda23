/*
 * Event data that pairs an AppEvent source with an untyped value, both fixed when the object is
 * constructed.
 */
using System;

internal class ValueChangedEventArgs : EventArgs
{
    private readonly AppEvent source;
    private readonly object value;
    internal ValueChangedEventArgs(AppEvent source, object value)
    {
        this.source = source;
        this.value = value;
    }

    internal AppEvent Source
    {
        get { return source; }
    }

    internal object Value
    {
        get { return value; }
    }
}
