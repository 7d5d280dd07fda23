/*
 * Draws a color legend box onto a view's graphics for the current point coloring mode.
 * DrawColorPopup sizes everything from LegendSize and asks one of the Get…Legend helpers for
 * parallel color and label arrays plus the number of rows to use. It then measures the widest
 * label and asks GetLegendLocation where to place the box. Ramp-style modes label only the top and
 * bottom rows and leave the rest null, while list-style modes pack only enabled items at the front
 * of fixed-size arrays. Each row is a colored swatch with an optional label on a black rectangle.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using NumberFormatter = TextFormatter;

internal static class ColorPopupRenderer
{
    internal static void DrawColorPopup(Graphics graphics, IRedrawable view, DisplaySettings settings)
    {
        // With no corner chosen nothing is drawn; this also keeps PopupAnchor.None from reaching
        // GetLegendLocation, which throws for it.
        if (settings.LegendCorner == PopupAnchor.None) return;

        // Legend size is capped at 99 before scaling; for example LegendSize 10 gives (10 + 6) *
        // 1.4 = 22.4 pixels.
        var fontSize =
            (System.Math.Min(settings.LegendSize, 99) + 6) * 1.4f;

        //Calculate height
        int boxSize = System.Convert.ToInt32(fontSize);
        // Continuing the example, boxSize rounds 22.4 to 22, spacing and padding truncate to 7,
        // and margin truncates to 11.
        int spacing = (int) (fontSize / 3f);
        int padding = spacing;
        int margin = (int) (fontSize / 2f);
        int count;
        System.Drawing.Color[] colors;
        string[] texts;

        switch (settings.PointColorType)
        {
            case ColorType.Height:
                count = GetHeightLegend(settings, out colors, out texts);
                // Ramp modes zero the row spacing so the swatches touch and form one continuous
                // color bar.
                spacing = 0;
                break;
            case ColorType.Reflectivity:
                count = GetReflectivityLegend(settings, out colors, out texts);
                spacing = 0;
                break;
            case ColorType.Scan:
                count = GetScanLegend(settings, out colors, out texts);
                break;
            case ColorType.Echo:
                count = GetEchoLegend(settings, out colors, out texts);
                break;
            case ColorType.Mirror:
                count = GetMirrorLegend(settings, out colors, out texts);
                break;
            case ColorType.CrossSection:
                count = GetCrossSectionLegend(settings, out colors, out texts);
                spacing = 0;
                break;
            case ColorType.Map:
                count = GetMapLegend(settings, out colors, out texts);
                spacing = 0;
                break;
            // RGB coloring and any unlisted mode have no legend, so nothing is drawn.
            case ColorType.Rgb:
            default:
                return;
        }

        //total height
        var totalHeight = boxSize * count +
            spacing * (count - 1) + margin * 2;

        // totalHeight counts count boxes, count - 1 gaps and a margin on each side; three scan
        // rows with the example sizes give 22 * 3 + 7 * 2 + 11 * 2 = 102. The font size is given
        // in pixels, the same unit as boxSize.
        using (var font =
            new Font(FontProvider.DefaultFontFamily, fontSize,
                GraphicsUnit.Pixel))
        {
            var width = 0;

            //get maximum width from texts
            for (int i = 0; i < count; i++)
            {
                // Null labels, which are the unlabeled middle rows of ramp legends, are skipped
                // both when measuring and when drawing.
                if (texts[i] != null)
                    width = System.Math.Max(width,
                        (int) graphics.MeasureString(texts[i], font,
                            PointF.Empty, StringFormat.GenericDefault).Width);
            }

            //add padding and margin to text length
            width += margin * 2 + boxSize + padding * 2;

            //get legend start point
            var location = GetLegendLocation(view, settings, totalHeight,
                width);

            // The widest label was widened by margins on both sides, the swatch (boxSize + padding
            // wide) and a padding gap before the text, so with the example sizes 22 + 22 + 14 = 58
            // pixels. The black background is filled first and the swatches are drawn over it.
            graphics.FillRectangle(Brushes.Black, location.X, location.Y, width,
                totalHeight);

            // Rows start inside the margin, and location then walks down one row at a time.
            location.Offset(margin, margin);

            // The previous hint is saved so the caller's Graphics state is restored after the
            // anti-aliased labels are drawn.
            var previousHint = graphics.TextRenderingHint;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            for (var i = 0; i < count; i++)
            {
                using (var brush = new SolidBrush(colors[i]))
                {
                    // Each swatch is padding pixels wider than it is tall.
                    graphics.FillRectangle(brush, location.X, location.Y,
                        boxSize + padding, boxSize);

                    // A black swatch would vanish into the black background, so it gets a gray
                    // outline one pixel inside its bounds.
                    if (colors[i].ToArgb() == Color.Black.ToArgb())
                        graphics.DrawRectangle(Pens.Gray, location.X, location.Y, boxSize + padding - 1, boxSize - 1);

                    // Labels start one padding gap to the right of the swatch, whose right edge is
                    // at boxSize + padding.
                    if (texts[i] != null)
                        graphics.DrawString(texts[i], font,
                            Brushes.Wheat, location.X + boxSize + padding * 2, location.Y);
                    // In ramp modes spacing is 0, so rows are exactly boxSize apart.
                    location.Y += boxSize + spacing;
                }
            }

            graphics.TextRenderingHint = previousHint;
        }
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetHeightLegend(DisplaySettings settings, out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Needs at least one entry, since both textList[0] and textList[index - 1] are written.
        // With exactly one entry the minimum label overwrites the maximum label.
        int index = settings.Subview1Options.Entries.Count;
        var colorList = new System.Drawing.Color[index];
        colors = colorList;

        var textList = new string[index];
        texts = textList;
        // Only the top row gets the maximum and the bottom row the minimum; rows in between stay
        // null and unlabeled.
        textList[0] = NumberFormatter.Format(settings.HeightColorRampRangeMax, 2) + ResourceStrings.Get(36303);
        textList[index - 1] = NumberFormatter.Format(settings.HeightColorRampRangeMin, 2) + ResourceStrings.Get(36303);

        // Entries are filled from the last slot backwards, so the first entry lands on the bottom
        // row next to the minimum label; with 5 entries they go to slots 4, 3, 2, 1, 0.
        index--;
        foreach (var key in settings.Subview1Options.Entries)
        {
            colorList[index] = key.Value.ToColor();
            index--;
        }

        // Every entry is a row, so the returned count equals the array length.
        return settings.Subview1Options.Entries.Count;
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetReflectivityLegend(DisplaySettings settings, out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Same layout as GetHeightLegend, with the reflectivity range bounds formatted to 0
        // decimals instead of 2.
        int index = settings.Subview2Options.Entries.Count;
        var colorList = new System.Drawing.Color[index];
        colors = colorList;
        var textList = new string[index];
        texts = textList;
        textList[0] = NumberFormatter.Format(settings.ReflectivityRangeMax, 0) + ResourceStrings.Get(36298);
        textList[index - 1] = NumberFormatter.Format(settings.ReflectivityRangeMin, 0) + ResourceStrings.Get(36298);

        index--;
        foreach (var key in settings.Subview2Options.Entries)
        {
            colorList[index] = key.Value.ToColor();
            index--;
        }

        return settings.Subview2Options.Entries.Count;
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetScanLegend(DisplaySettings settings, out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Arrays are sized for every scan file, but only scans whose flag is set are packed at the
        // front and counted; slots past the returned count stay unused.
        int count = AppState2.AppPaths.Current.ScnFilePaths.Length;
        var colorList = new System.Drawing.Color[count];
        colors = colorList;

        var textList = new string[count];
        texts = textList;
        count = 0;

        for (int scan = 0; scan < AppState2.AppPaths.Current.ScnFilePaths.Length; scan++)
        {
            if (!settings.GetScanFlag(scan)) continue;

            // Color keys cycle through eight suffixes, 1 to 8, so scan index 8 reuses the color of
            // scan index 0, while the label number is scan + 1.
            colorList[count] = settings.GetColorByKey(ResourceStrings.Get(36297) + (scan % 8 + 1));
            textList[count] = ZalriZo.Properties.Resources.gjn + (scan + 1);
            count++;
        }

        return count;
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetEchoLegend(DisplaySettings settings,
        out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Four fixed slots, one per echo; enabled echoes are packed in order 1 to 4, and the
        // returned index says how many slots are filled.
        var colorList = new System.Drawing.Color[4];
        colors = colorList;

        var textList = new string[4];
        texts = textList;
        var index = 0;
        if (settings.Echo1)
        {
            colorList[index] = settings.EchoNo1Color;
            textList[index] = ZalriZo.Properties.Resources.giy;
            index++;
        }

        if (settings.Echo2)
        {
            colorList[index] = settings.EchoNo2Color;
            textList[index] = ZalriZo.Properties.Resources.giz;
            index++;
        }

        if (settings.Echo3)
        {
            colorList[index] = settings.EchoNo3Color;
            textList[index] = ZalriZo.Properties.Resources.gja;
            index++;
        }

        // When echo 4 is off the count so far is returned; otherwise the block after it fills one
        // more slot.
        if (!settings.Echo4) return index;
        {
            colorList[index] = settings.EchoNo4Color;
            textList[index] = ZalriZo.Properties.Resources.gjb;
            index++;
        }

        return index;
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetMirrorLegend(DisplaySettings settings, out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Packs enabled mirrors 1 to 4 the same way as GetEchoLegend, using post-increment to
        // advance the slot.
        var colorList = new System.Drawing.Color[4];
        colors = colorList;

        var textList = new string[4];
        texts = textList;
        var index = 0;

        if (settings.Mirror1)
        {
            colorList[index] = settings.MirrorNo1Color;
            textList[index++] = ZalriZo.Properties.Resources.glq;
        }

        if (settings.Mirror2)
        {
            colorList[index] = settings.MirrorNo2Color;
            textList[index++] = ZalriZo.Properties.Resources.glr;
        }

        if (settings.Mirror3)
        {
            colorList[index] = settings.MirrorNo3Color;
            textList[index++] = ZalriZo.Properties.Resources.gls;
        }

        if (!settings.Mirror4) return index;
        {
            colorList[index] = settings.MirrorNo4Color;
            textList[index++] = ZalriZo.Properties.Resources.glt;
        }

        return index;
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetCrossSectionLegend(DisplaySettings settings, out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Ramp layout like GetHeightLegend, but the top and bottom labels are fixed resource texts
        // rather than range values; at least one entry is required.
        int index = settings.CrossSectionOptions.Entries.Count;
        var colorList = new System.Drawing.Color[index];
        colors = colorList;
        var textList = new string[index];
        texts = textList;
        textList[0] = ResourceStrings.Get(36295);
        textList[index - 1] = ResourceStrings.Get(36291);

        index--;
        foreach (var key in settings.CrossSectionOptions.Entries)
        {
            colorList[index] = key.Value.ToColor();
            index--;
        }

        return settings.CrossSectionOptions.Entries.Count;
    }

    /// <summary>
    /// Calculate the legend to print
    /// </summary>
    /// <param name="settings"></param>
    /// <param name="colors"></param>
    /// <param name="texts"></param>
    /// <returns>Number of elements to print</returns>
    static int GetMapLegend(DisplaySettings settings, out System.Drawing.Color[] colors,
        out string[] texts)
    {
        // Same ramp layout as GetCrossSectionLegend, using the map options' entries and their own
        // top and bottom labels.
        int index = settings.MapOptions.Entries.Count;
        var colorList = new System.Drawing.Color[index];
        colors = colorList;
        var textList = new string[index];
        texts = textList;
        textList[0] = ResourceStrings.Get(36316);
        textList[index - 1] = ResourceStrings.Get(36313);

        index--;
        foreach (var key in settings.MapOptions.Entries)
        {
            colorList[index] = key.Value.ToColor();
            index--;
        }

        return settings.MapOptions.Entries.Count;
    }

    /// <summary>
    /// Get the point to start plotting legend
    /// </summary>
    /// <param name="control"></param>
    /// <param name="settings"></param>
    /// <param name="height"></param>
    /// <param name="width"></param>
    /// <returns></returns>
    static System.Drawing.Point GetLegendLocation(Control control, DisplaySettings settings,
        int height, int width)
    {
        // Left corners sit 30 pixels in from the left edge, and top or bottom corners sit 20
        // pixels in from that edge; right corners sit flush with the right edge.
        var p1 = settings.LegendCorner;

        System.Drawing.Point location;

        switch (p1)
        {
            case PopupAnchor.TopLeft:
                location = new System.Drawing.Point(30, 20);
                break;
            case PopupAnchor.BottomLeft:
                location = new System.Drawing.Point(30, control.Height - 20 - height);
                break;
            case PopupAnchor.TopRight:
                location = new System.Drawing.Point(control.Width - width, 20);
                break;
            case PopupAnchor.BottomRight:
                location = new System.Drawing.Point(control.Width - width,
                    control.Height - 20 - height);
                break;
            default:
                // PopupAnchor.None returns early in DrawColorPopup, so this only throws for other
                // values.
                throw new System.ArgumentOutOfRangeException(ResourceStrings.Get(36306));
        }

        var scaleBarCorner = settings.ScaleBarCorner;
        var pp = settings.LegendCorner;

        // Runs at most once. When the scale bar shares the legend's corner, the legend moves away
        // from it, down for top corners and up for bottom ones, by (ScaleBarSize + 5) * 2.4
        // truncated; ScaleBarSize 10 moves it 36 pixels.
        while (scaleBarCorner == pp)
        {
            if (settings.LegendCorner == PopupAnchor.TopLeft ||
                settings.LegendCorner == PopupAnchor.TopRight)
            {
                location.Y += (int) ((settings.ScaleBarSize + 5) * 2.4f);
                break;
            }
            location.Y -= (int) ((settings.ScaleBarSize + 5) * 2.4f);
            break;
        }

        return location;
    }
}
