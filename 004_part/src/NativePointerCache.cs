using System;

public sealed class NativePointerCache : IDisposable
{
    private readonly BlockArchive archive;
    private readonly Layout layout;
    private readonly long start;
    private readonly int stride;
    private readonly byte[] buffer;
    private long cursor;

    private readonly System.Collections.Generic.Dictionary<int, IntPtr> dictionary;
    private readonly System.Collections.Generic.LinkedList<int> linedListTable;

    /// <summary>
    /// Each cached pointer came from CoTaskMem and is freed here. The dictionary is then
    /// cleared, so a second Dispose frees nothing.
    /// </summary>
    public void Dispose()
    {
        foreach (var pair in dictionary)
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pair.Value);
        dictionary.Clear();
    }
}
