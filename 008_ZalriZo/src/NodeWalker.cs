/*
 * Holds a linked history of timed entries and two references to adjacent nodes in it.
 */
using System.Collections.Generic;
using DialogState = Msf.Geometry.Segment;

internal partial class NodeWalker
{
    #region 내부 사용 클래스
    private partial class TimedEntry
    {
        private readonly long timeStampTick;

        internal DialogState SampleValue { get { return sampleValue; } }

        internal long Timestamp { get { return timeStampTick; } }
    }
    #endregion

    private readonly LinkedList<TimedEntry> history;
    private LinkedListNode<TimedEntry> lnNode0, lnNode1;

    private NodeWalker() { }

    private NodeWalker(LinkedList<TimedEntry> history)
    {
        // A history of two or fewer entries leaves history and both nodes null.
        if (history.Count <= 2)
            return;

        this.history = history;

        lnNode0 = history.First;
        lnNode1 = history.First.Next;
    }
}
