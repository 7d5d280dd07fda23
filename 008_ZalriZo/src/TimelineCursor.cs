/*
 * Captures a position on the sample timeline: the pair of adjacent log nodes around it, its time
 * in ticks, the sample point and a direction from the heading. FromTime clamps to the ends of the
 * shared sample index and otherwise starts from the nearest node.
 */
using System.Collections.Generic;
using Msf.Geometry;
using Point3d = Msf.Geometry.Point3;

partial class TimelineCursor
{
	private System.Collections.Generic.LinkedListNode<LogSample> first;

	private System.Collections.Generic.LinkedListNode<LogSample> last;

	private long ticks;
	internal System.Collections.Generic.LinkedListNode<LogSample> First
	{
		get
		{
			return this.first;
		}
		set
		{
			this.first = value;
		}
	}

	internal System.Collections.Generic.LinkedListNode<LogSample> Last
	{
		get
		{
			return this.last;
		}
		set
		{
			this.last = value;
		}
	}

	internal long Ticks
	{
		get
		{
			return this.ticks;
		}
		set
		{
			this.ticks = value;
		}
	}

	internal Point3d Sample
	{
		get
		{
			return this.sample;
		}
		set
		{
			this.sample = value;
		}
	}

	internal Direction2D Measure
	{
		get
		{
			return this.measure;
		}
		set
		{
			this.measure = value;
		}
	}

	private TimelineCursor(System.Collections.Generic.LinkedListNode<LogSample> node)
	{
		// For the last node the pair is its predecessor and itself, otherwise the node and its
		// successor; in a one-node list First is null.
		if (node.Next == null)
		{
			this.First = node.Previous;
			this.Last = node;
		}
		else
		{
			this.First = node;
			this.Last = node.Next;
		}
		this.Ticks = node.Value.Time;
		this.Sample = node.Value.Kind;
		this.Measure = FromHeading(node.Value.Heading);
	}

	internal static TimelineCursor FromNode(System.Collections.Generic.LinkedListNode<LogSample> node)
	{
		return new TimelineCursor(node);
	}

	internal static TimelineCursor FromNodeAt(System.Collections.Generic.LinkedListNode<LogSample> node, long time)
	{
		return new TimelineCursor(node, time);
	}

	internal static TimelineCursor FromTime(long time)
	{
		SampleIndex index = AppState2.Locale.Samples;
		// The index must be non-empty, as First and Last are dereferenced; a time equal to either
		// end goes through FindNearest.
		if (time < index.First.Value.Time)
		{
			return new TimelineCursor(index.First);
		}
		if (time > index.Last.Value.Time)
		{
			return new TimelineCursor(index.Last);
		}
		return new TimelineCursor(index.FindNearest(time), time);
	}
}
