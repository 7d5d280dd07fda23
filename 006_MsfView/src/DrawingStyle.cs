/*
 * Holds the shared drawing settings (stroke colour, pen widths, outline width, hit tolerance and
 * marker sizes) and builds pens, a brush and cursors from them lazily on first read. Each pen or
 * brush is cached in a field until a setter it depends on disposes it and sets the field to null,
 * so the next property read rebuilds it with the new value. Cursors are loaded from embedded
 * resources at most once each. The three key strings fall back to a lookup until LoadStrings
 * assigns them. The contrast helpers pick white or black by comparing brightness with 0.5.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public static class DrawingStyle
{
    /// <summary>
    /// Read by PrimaryPen, SecondaryPen and FillBrush, so changing it through StrokeColor drops all
    /// three cached objects.
    /// </summary>
    private static Color strokeColor;

    private static float primaryPenWidth;

    private static float secondaryPenWidth;

    private static float outlineWidth;

    private static Cursor moveCursor;

    private static Cursor resizeCursor;

    private static Cursor rotateCursor;

    /// <summary>
    /// Each cached pen field stays null until its property is first read, and returns to null
    /// whenever a setter it depends on runs.
    /// </summary>
    private static Pen primaryPen;

    private static Pen secondaryPen;

    private static Pen whitePen;

    private static Pen blackPen;

    private static Pen lightPen;

    private static Pen shadowPen;

    private static Brush fillBrush;

    /// <summary>
    /// These stay null until LoadStrings runs, and until then the matching properties return a
    /// fallback lookup instead.
    /// </summary>
    private static string primaryKey;

    private static string secondaryKey;

    private static string tertiaryKey;

    /// <summary>
    /// Used by IsWithinTolerance as the largest allowed difference on each axis, in the same units
    /// as the Point coordinates.
    /// </summary>
    private static int hitTolerance;

    private static int handleSize;

    private static int markerSize;

    private static int guideSize;

    private static bool useCrossCursor;

    public static int HitTolerance
    {
        get
        {
            return hitTolerance;
        }
        set
        {
            hitTolerance = value;
        }
    }

    public static int HandleSize
    {
        get
        {
            return handleSize;
        }
        set
        {
            handleSize = value;
        }
    }

    public static int MarkerSize
    {
        get
        {
            return markerSize;
        }
        set
        {
            markerSize = value;
        }
    }

    public static int GuideSize
    {
        get
        {
            return guideSize;
        }
        set
        {
            guideSize = value;
        }
    }

    public static Color StrokeColor
    {
        get
        {
            return strokeColor;
        }
        set
        {
            strokeColor = value;
            // The pen and brush are disposed and then set to null, so the next read builds them
            // with the new colour. Any pen a caller kept from an earlier read is disposed at this
            // point, so callers should read the property again rather than keep the object.
            primaryPen?.Dispose();
            primaryPen = null;
            secondaryPen?.Dispose();
            secondaryPen = null;
            fillBrush?.Dispose();
            fillBrush = null;
        }
    }

    public static float PrimaryPenWidth
    {
        get
        {
            return primaryPenWidth;
        }
        set
        {
            primaryPenWidth = value;
            primaryPen?.Dispose();
            primaryPen = null;
        }
    }

    public static float SecondaryPenWidth
    {
        get
        {
            return secondaryPenWidth;
        }
        set
        {
            secondaryPenWidth = value;
            secondaryPen?.Dispose();
            secondaryPen = null;
        }
    }

    public static float OutlineWidth
    {
        get
        {
            return outlineWidth;
        }
        set
        {
            outlineWidth = value;
            // All four outline pens share outlineWidth, so a width change drops all of them.
            whitePen?.Dispose();
            whitePen = null;
            blackPen?.Dispose();
            blackPen = null;
            lightPen?.Dispose();
            lightPen = null;
            shadowPen?.Dispose();
            shadowPen = null;
        }
    }

    public static bool UseCrossCursor
    {
        get
        {
            return useCrossCursor;
        }
        set
        {
            useCrossCursor = value;
        }
    }

    public static Cursor MoveCursor
    {
        get
        {
            // When UseCrossCursor is false, the standard cross cursor is returned and no resource
            // is loaded.
            if (!UseCrossCursor)
            {
                return Cursors.Cross;
            }

            if (moveCursor == null)
            {
                // The cursor is built once from the resource bytes and then cached, and the stream
                // is closed when the using block ends.
                using (MemoryStream memoryStream = new MemoryStream(MsfView.Properties.Resources.EmbeddedDataOne))
                {
                    moveCursor = new Cursor(memoryStream);
                }
            }

            return moveCursor;
        }
    }

    public static Cursor ResizeCursor
    {
        get
        {
            if (!UseCrossCursor)
            {
                return Cursors.Cross;
            }

            if (resizeCursor == null)
            {
                using (MemoryStream memoryStream = new MemoryStream(MsfView.Properties.Resources.EmbeddedDataThree))
                {
                    resizeCursor = new Cursor(memoryStream);
                }
            }

            return resizeCursor;
        }
    }

    public static Cursor RotateCursor
    {
        get
        {
            if (!UseCrossCursor)
            {
                return Cursors.Cross;
            }

            if (rotateCursor == null)
            {
                using (MemoryStream memoryStream = new MemoryStream(MsfView.Properties.Resources.EmbeddedDataTwo))
                {
                    rotateCursor = new Cursor(memoryStream);
                }
            }

            return rotateCursor;
        }
    }

    public static Pen PrimaryPen => primaryPen ?? (primaryPen = new Pen(StrokeColor, primaryPenWidth));

    public static Pen SecondaryPen => secondaryPen ?? (secondaryPen = new Pen(StrokeColor, secondaryPenWidth));

    public static Pen WhitePen => whitePen ?? (whitePen = new Pen(Color.White, outlineWidth));

    public static Pen BlackPen => blackPen ?? (blackPen = new Pen(Color.Black, outlineWidth));

    /// <summary>
    /// An alpha of 128 out of 255 makes this pen and ShadowPen about half transparent.
    /// </summary>
    public static Pen LightPen => lightPen ?? (lightPen = new Pen(Color.FromArgb(128, Color.White), outlineWidth));

    public static Pen ShadowPen => shadowPen ?? (shadowPen = new Pen(Color.FromArgb(128, Color.Black), outlineWidth));

    public static Brush FillBrush => fillBrush ?? (fillBrush = new SolidBrush(StrokeColor));

    /// <summary>
    /// Until LoadStrings runs, each key comes from a lookup at a different index from the one
    /// LoadStrings uses.
    /// </summary>
    public static string PrimaryKey => primaryKey ?? StringLookup.a(26110);

    public static string SecondaryKey => secondaryKey ?? StringLookup.a(26104);

    public static string TertiaryKey => tertiaryKey ?? StringLookup.a(26096);

    static DrawingStyle()
    {
        // The static constructor sets the defaults before any member is first used, so cached
        // objects are always built from these values unless a setter has run.
        strokeColor = Color.FromArgb(227, 114, 0);
        primaryPenWidth = 1f;
        secondaryPenWidth = 2f;
        outlineWidth = 3f;
        hitTolerance = 8;
        handleSize = 3;
        markerSize = 9;
        guideSize = 8;
    }

    /// <summary>
    /// Must run for the keys to take their loaded values. Calling it again reads the lookup again
    /// and overwrites the fields.
    /// </summary>
    public static void LoadStrings()
    {
        primaryKey = StringLookup.a(26087);
        secondaryKey = StringLookup.a(25875);
        tertiaryKey = StringLookup.a(25861);
    }

    public static Color GetContrastColor(Color color)
    {
        // GetBrightness returns HSL lightness from 0 to 1, and exactly 0.5 still gives White. For
        // the default stroke (227, 114, 0), lightness is (227 + 0) / 2 / 255 ≈ 0.445, so White is
        // returned.
        if (!(color.GetBrightness() > 0.5f))
        {
            return Color.White;
        }

        return Color.Black;
    }

    public static SolidBrush GetContrastBrush(Color color)
    {
        // Uses the same threshold as GetContrastColor, but returns the shared stock brushes
        // instead of creating new ones.
        return (SolidBrush)((color.GetBrightness() > 0.5f) ? Brushes.Black : Brushes.White);
    }

    public static Pen GetContrastPen(Color color)
    {
        if (!(color.GetBrightness() > 0.5f))
        {
            // Returns the cached outline pens, so the result has the width outlineWidth.
            return WhitePen;
        }

        return BlackPen;
    }

    /// <summary>
    /// The test is a square box, not a circle. With tolerance 8, points (0,0) and (8,8) match,
    /// while (0,0) and (9,0) do not.
    /// </summary>
    public static bool IsWithinTolerance(in Point first, in Point second)
    {
        if (Math.Abs(first.X - second.X) > HitTolerance || Math.Abs(first.Y - second.Y) > HitTolerance)
        {
            return false;
        }

        return true;
    }
}
