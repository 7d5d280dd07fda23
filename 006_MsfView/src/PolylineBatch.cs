/*
 * Batches points for one polyline drawn with a fixed Graphics and Pen. The point list is static,
 * so every batch instance shares it. Flush draws the list when it holds at least two points and
 * always empties it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal class PolylineBatch
{
    private readonly Graphics graphics;

    private readonly Pen pen;

    internal PolylineBatch(Graphics graphics, Pen pen)
    {
        this.graphics = graphics;
        this.pen = pen;
    }

    internal void Flush()
    {
        // DrawLines needs two or more points, so a single leftover point is discarded without
        // being drawn.
        if (PolylineBatch.points.Count > 1)
        {
            try
            {
                this.graphics.DrawLines(this.pen, PolylineBatch.points.ToArray());
            }
            catch (OverflowException)
            {
            }
        }
        // The list is cleared even after an overflow, so the next batch starts empty.
        PolylineBatch.points.Clear();
    }

    private static readonly List<PointF> points = new List<PointF>();
}
