using System;
using System.Collections.Generic;
using Msf.Geometry;
using Point3d = Msf.Geometry.Point3;

/// <summary>
/// The cursor at a time between two samples: the position and heading are taken on the straight
/// line between the pair of samples that enclose the time.
/// </summary>
partial class TimelineCursor
{
	private Point3d sample;

	private Direction2D measure;

	/// <summary>
	/// node is the first sample at or after time (SampleIndex.FindNearest); the pair is that node
	/// and its predecessor, or the node and its successor at the head of the list.
	/// </summary>
	private TimelineCursor(LinkedListNode<LogSample> node, long time)
	{
		if (node.Previous != null && node.Value.Time >= time)
		{
			this.First = node.Previous;
			this.Last = node;
		}
		else
		{
			this.First = node;
			this.Last = node.Next ?? node;
		}
		this.Ticks = time;
		LogSample a = this.First.Value;
		LogSample b = this.Last.Value;
		long span = b.Time - a.Time;
		double t = span == 0 ? 0.0 : Math.Max(0.0, Math.Min(1.0, (double)(time - a.Time) / span));
		this.Sample = new Point3d(a.Kind.X + (b.Kind.X - a.Kind.X) * t, a.Kind.Y + (b.Kind.Y - a.Kind.Y) * t, a.Kind.Z + (b.Kind.Z - a.Kind.Z) * t);
		// Headings wrap at 360 degrees, so the shorter way round is taken between the two.
		double delta = ((b.Heading - a.Heading) % 360.0 + 540.0) % 360.0 - 180.0;
		this.Measure = FromHeading(a.Heading + delta * t);
	}

	/// <summary>
	/// A compass heading in degrees (clockwise from north, the y axis) as a direction in the x-y
	/// plane (counterclockwise from the x axis).
	/// </summary>
	private static Direction2D FromHeading(double heading)
	{
		return Direction2D.FromRadians((90.0 - heading) * Math.PI / 180.0);
	}
}
