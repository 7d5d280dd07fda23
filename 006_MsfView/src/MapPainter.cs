using System;
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class MapPainter
{
    private readonly ICamera camera;

    private readonly Graphics graphics;

    private const double InverseSqrtThree = 0.5773502691896257;

    /// <summary>
    /// Draws a grey line whose brightness is given in percent.
    /// </summary>
    public void DrawGreyLine(bool inverted, int brightness, float width, int step, double value)
    {
        // Percent to a byte: 100 gives 255, 50 gives 127 after truncation.
        int level = (int)(brightness * 2.55);
        if (inverted)
        {
            // Inverted keeps the same contrast on a dark background: 20 percent becomes 255 - 51 =
            // 204.
            level = 255 - level;
        }
        using (Pen pen = new Pen(Color.FromArgb(level, level, level), width))
        {
            this.DrawGreyLinePath(pen, step, value);
        }
    }

    private readonly int[] array = new int[] { 2, 4, 6, 8, 10 };

    public MapPainter(ICamera camera, Graphics graphics)
    {
        this.camera = camera;
        this.graphics = graphics;
    }

    /// <summary>
    /// Draws a line on a computer graphics drawing surface
    /// </summary>
    /// <param name="graphics">The <see cref="Graphics" /> surface to draw to</param>
    /// <param name="penLine">The <see cref="Pen" /> to use for drawing</param>
    /// <param name="x1">The x-coordinate of the starting point of the line</param>
    /// <param name="y1">The y-coordinate of the starting point of the line</param>
    /// <param name="x2">The x-coordinate of the ending point of the line</param>
    /// <param name="y2">The y-coordinate of the ending point of the line</param>
    public static void SafeDrawLine(Graphics graphics, Pen penLine, double x1, double y1, double x2, double y2)
    {
        // GDI+ can throw OverflowException for coordinates far outside the surface; the line is
        // skipped instead.
        try
        {
            graphics.DrawLine(penLine, (float)x1, (float)y1, (float)x2, (float)y2);
        }
        catch (OverflowException)
        {
        }
    }

    /// <summary>
    /// Draws a circle around a center point
    /// </summary>
    /// <param name="graphics">The <see cref="Graphics" /> surface to draw to</param>
    /// <param name="penLine">The <see cref="Pen" /> to use for drawing</param>
    /// <param name="x"> The x-coordinate of the center of the circle to draw</param>
    /// <param name="y"> The y-coordinate of the center of the circle to draw</param>
    /// <param name="radius">The radius of the circle to draw</param>
    public static void SafeDrawCircle(Graphics graphics, Pen penLine, double x, double y, double radius)
    {
        try
        {
            // Converts center and radius to the bounding box DrawEllipse expects: center (10, 10),
            // radius 3 gives box (7, 7, 6, 6).
            graphics.DrawEllipse(penLine, (float)(x - radius), (float)(y - radius), (float)(radius * 2.0), (float)(radius * 2.0));
        }
        catch (OverflowException)
        {
        }
    }

    /// <summary>
    /// Draws text with simple alignment relative to a reference point <paramref name="x" />,<paramref name="y" />.
    /// </summary>
    /// <param name="brush">A <see cref="Brush" />.</param>
    /// <param name="x">The x-coordinate of a reference point.</param>
    /// <param name="y">The y-coordinate of a reference point.</param>
    /// <param name="text">The text to draw.</param>
    /// <param name="emSize">The size of characters to draw.</param>
    /// <param name="azimuth">The direction of text [degree].</param>
    /// <param name="alignment">The side relative to the reference point.</param>
    public void DrawText(Brush brush, double x, double y, string text, double emSize, double azimuth = 0.0, TextAnchor alignment = TextAnchor.TopLeft)
    {
        double size = emSize;
        double num = 0.0;
        if (size <= num)
        {
            throw new ArgumentException("The size is too small.");
        }
        double value = azimuth;
        double value2 = 0.0;
        // Azimuth must lie in [0, 360]; both ends are allowed.
        if (value < value2)
        {
            throw new ArgumentException("The direction of text must be in [0, 360].");
        }
        double num2 = azimuth;
        double num3 = 360.0;
        if (num2 > num3)
        {
            throw new ArgumentException("The direction of text must be in [0, 360].");
        }
        // Rendering hint and transform are restored afterwards so later drawing on the shared
        // Graphics is unaffected.
        System.Drawing.Text.TextRenderingHint textRenderingHint = this.graphics.TextRenderingHint;
        this.graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        StringFormat stringFormat = CreateStringFormat(alignment);
        using (Font font = new Font(DrawingStyle.TertiaryKey, (float)emSize, GraphicsUnit.Pixel))
        {
            System.Drawing.Drawing2D.Matrix transform = graphics.Transform;
            this.graphics.TranslateTransform((float)x, (float)y);
            // Negated so a positive azimuth turns the text counterclockwise on screen, whose y
            // axis points down.
            this.graphics.RotateTransform((float)(-(float)azimuth));
            this.graphics.DrawString(text, font, brush, 0f, 0f, stringFormat);
            this.graphics.Transform = transform;
        }
        this.graphics.TextRenderingHint = textRenderingHint;
    }

    /// <summary>
    /// Draws text with GDI+ path so that the text has outline with a pen and is filled with a brush.
    /// </summary>
    /// <param name="brush">A <see cref="Brush" />.</param>
    /// <param name="pen">A <see cref="Pen" />.</param>
    /// <param name="x">The x-coordinate of a reference point.</param>
    /// <param name="y">The y-coordinate of a reference point.</param>
    /// <param name="text">The text to draw.</param>
    /// <param name="emSize">The size of characters to draw.</param>
    /// <param name="azimuth">The direction of text [degree].</param>
    /// <param name="alignment">The side relative to the reference point.</param>
    public void DrawOutlinedText(Brush brush, Pen pen, double x, double y, string text, double emSize, double azimuth = 0.0, TextAnchor alignment = TextAnchor.TopLeft)
    {
        SmoothingMode smoothingMode = this.graphics.SmoothingMode;
        System.Drawing.Drawing2D.CompositingQuality compositingQuality = this.graphics.CompositingQuality;
        this.graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        this.graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
        {
            using (System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(DrawingStyle.TertiaryKey))
            {
                StringFormat stringFormat = CreateStringFormat(alignment);
                System.Drawing.Drawing2D.Matrix transform = this.graphics.Transform;
                this.graphics.TranslateTransform((float)x, (float)y);
                this.graphics.RotateTransform((float)(-(float)azimuth));
                // The path is built at the origin; the translate and rotate above place it at (x,
                // y).
                graphicsPath.AddString(text, fontFamily, 0, (float)emSize, Point.Empty, stringFormat);
                // Outline is drawn before the fill, so the fill covers the inner half of the pen
                // stroke.
                this.graphics.DrawPath(pen, graphicsPath);
                this.graphics.FillPath(brush, graphicsPath);
                this.graphics.Transform = transform;
            }
        }
        this.graphics.SmoothingMode = smoothingMode;
        this.graphics.CompositingQuality = compositingQuality;
    }

    /// <summary>
    /// Compute the gap size between units of the tick.
    /// </summary>
    /// <param name="worldTickInterval">The distance between units of the world coordinate system.</param>
    /// <param name="pixelTickInterval">The distance between units of the viewing coordinate system.</param>
    /// <returns>The gap size between units of the tick.</returns>
    private double ComputeTickSpacing(double worldTickInterval, int pixelTickInterval)
    {
        // Tries 0.2, 0.4, 0.6, 0.8, 1.0, then the same times 10, and so on, returning the first
        // spacing wider than twice pixelTickInterval. For interval 0.01 and 20 pixels it returns
        // 0.6, because 0.6 / 0.01 = 60 > 40. A zero or negative pixel interval exits on the first
        // candidate; a zero world interval divides to infinity, which also passes.
        double spacing = 0.0;
        double num = 0.1;
        while (spacing == 0.0)
        {
            int[] array = this.array;
            double num2 = num;
            for (int i = 0; i < array.Length; i++)
            {
                int num3 = array[i];
                double num4 = num2 * (double)num3;
                if (num4 / worldTickInterval > pixelTickInterval * 2.0)
                {
                    spacing = num4;
                    break;
                }
            }
            num *= 10.0;
        }
        return spacing;
    }
}
