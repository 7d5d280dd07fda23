/*
 * Keeps samples in a linked list, plus a list of that linked list's nodes in the same order. A
 * sample can be found by Time with a binary search over the node list, and the result can still be
 * walked to its neighbours. RebuildNodeBuffer must run after the linked list changes, or
 * FindNearest searches stale nodes.
 */
using System.Collections.Generic;

partial class SampleIndex
{
    private const int BufferMargin = 2;

    private readonly LinkedList<LogSample> _pointClouds;
    private readonly List<LinkedListNode<LogSample>> _pointCloudNodeBuffers = new List<LinkedListNode<LogSample>>();

    private SampleIndex(LinkedList<LogSample> pointClouds)
    {
        _pointClouds = pointClouds;
    }

    internal int Count
    {
        get { return _pointClouds.Count; }
    }

    internal LinkedListNode<LogSample> First
    {
        get { return _pointClouds.First; }
    }

    internal LinkedListNode<LogSample> Last
    {
        get { return _pointClouds.Last; }
    }

    /// <summary>
    /// Returns an exact match if found. Otherwise it returns the first node whose Time is at or
    /// after argTime, or the last node when argTime is past the end. With times 10, 20, 30 and
    /// argTime 15, the search ends at midIndex 0 and the forward walk stops at 20; argTime 35
    /// returns 30. An empty buffer makes the final indexing throw ArgumentOutOfRangeException.
    /// </summary>
    internal LinkedListNode<LogSample> FindNearest(long argTime)
    {
        int startIndex = 0;
        int endIndex = _pointCloudNodeBuffers.Count - 1;
        int midIndex = 0;

        while (startIndex <= endIndex)
        {
            midIndex = (startIndex + endIndex) / 2;

            // The halving steps assume buffer entries are in ascending Time order.
            long midTime = _pointCloudNodeBuffers[midIndex].Value.Time;

            if (argTime < midTime)
            {
                endIndex = midIndex - 1;
            }
            else if (argTime > midTime)
            {
                startIndex = midIndex + 1;
            }
            else if (argTime == midTime)
            {
                return _pointCloudNodeBuffers[midIndex];
            }
        }

        // 이진검색 결과 값을 찾지 못한 경우
        for (; midIndex < _pointCloudNodeBuffers.Count - 1; ++midIndex)
        {
            if (_pointCloudNodeBuffers[midIndex].Value.Time >= argTime)
                break;
        }
        return _pointCloudNodeBuffers[midIndex];
    }

    private void RebuildNodeBuffer()
    {
        _pointCloudNodeBuffers.Clear();
        List<LinkedListNode<LogSample>> buffers = _pointCloudNodeBuffers;
        int capacity = _pointClouds.Count;
        // Presizing to the linked list's count avoids repeated growth while every node is added.
        buffers.Capacity = capacity;

        LinkedListNode<LogSample> pointCloudNode = _pointClouds.First;
        while (pointCloudNode != null)
        {
            _pointCloudNodeBuffers.Add(pointCloudNode);
            pointCloudNode = pointCloudNode.Next;
        }
    }
}
