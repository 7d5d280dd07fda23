using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using C1.Win.C1Input;

/// <summary>
/// Builds and applies the triangle arrow images for the buttons of drop-down input controls.
/// </summary>
internal class DropDownButtonStyler
{
    #region "Prebuilt bitmaps for the various states of the combo-box widget buttons"

    /// <summary>
    /// The enabled un-pressed combo-box button.
    /// </summary>
    private Bitmap enabledUpImage;

    /// <summary>
    /// The enabled pressed combo-box button.
    /// </summary>
    private Bitmap enabledDownImage;

    /// <summary>
    /// The enabled drop-down combo-box button.
    /// </summary>
    private Bitmap enabledDropImage;

    /// <summary>
    /// The disabled un-pressed combo-box button.
    /// </summary>
    private Bitmap disabledUpImage;

    /// <summary>
    /// The disabled pressed combo-box button.
    /// </summary>
    private Bitmap disabledDownImage;

    /// <summary>
    /// The disabled drop-down combo-box button.
    /// </summary>
    private Bitmap disabledDropImage;

    #endregion

    // Set once the button bitmaps have been built.
    private bool imagesBuilt;

    /// <summary>
    /// The current height and width (square-size) of the combo-box button.
    /// </summary>
    private int buttonSize;

    /// <summary>
    /// Sizes the button of the control and assigns the images matching its enabled state.
    /// </summary>
    /// <param name="ni">This is the combo-box that is being considered.</param>
    internal void ApplyButtonImages(C1DropDownControl ni)
    {
        ImageScaler.e(ni);

        // Must run after the scaler has examined this control, since the size is read from it.
        this.buttonSize = ImageScaler.ag;

        // The button size is kept odd.
        if (this.buttonSize % 2 == 0)
        {
            this.buttonSize++;
        }

        ni.ButtonWidth = this.buttonSize; // This is the square width and height of the button bitmap

        // Images are built from the first control's size only; later controls of another size
        // reuse them.
        if (!this.imagesBuilt)
        {
            this.BuildImages();
            this.imagesBuilt = true;
        }
        if (ni.Enabled)
        {
            ni.ButtonImages.UpImage = this.enabledUpImage;
            ni.ButtonImages.DownImage = this.enabledDownImage;
            ni.ButtonImages.DropImage = this.enabledDropImage;
        }
        else
        {
            ni.ButtonImages.UpImage = this.disabledUpImage;
            ni.ButtonImages.DownImage = this.disabledDownImage;
            ni.ButtonImages.DropImage = this.disabledDropImage;
        }
        ImageScaler.f(ni);
    }

    private void BuildImages()
    {
        // The up and pressed images are just under half the button height; for 17 this is 7.
        int l = this.buttonSize / 2 - 1;
        this.enabledUpImage = CreateTriangleImage(this.buttonSize, l, -1.5f);  // The enabled un-pressed combo-box button
        this.enabledDownImage = CreateTriangleImage(this.buttonSize, l, +1.5f);  // The enabled pressed combo-box button
        this.enabledDropImage = CreateTriangleImage(this.buttonSize, this.buttonSize, 2f); // The enabled drop-down combo-box button
        this.disabledUpImage = CreateTriangleImage(this.buttonSize, l, -1.5f);  // The disabled un-pressed combo-box button
        this.disabledDownImage = CreateTriangleImage(this.buttonSize, l, +1.5f);  // The disabled pressed combo-box button
        this.disabledDropImage = CreateTriangleImage(this.buttonSize, this.buttonSize, 2f); // The disabled drop-down combo-box button
    }

    /// <summary>
    /// Draws a filled, anti-aliased triangle centred in an nj by nk bitmap; the sign of nl sets
    /// whether the tip points down or up. Returns null rather than throwing if drawing fails, so
    /// callers may get null images.
    /// </summary>
    private static Bitmap CreateTriangleImage(int nj, int nk, float nl)
    {
        Bitmap g = new Bitmap(nj, nk, PixelFormat.Format32bppArgb);
        try
        {
            using (Graphics graphics = Graphics.FromImage(g))
            {
                // Pixel centres sit at half-pixel offsets, so subtracting 0.5 puts the centre on
                // the middle pixel; for nj = 17 this gives 8.0.
                float num = (float)nj / 2f - 0.5f;
                float num2 = (float)nk / 2f - 0.5f;
                // The half-height of the triangle grows with the display scale; at a factor of 1
                // and nl = -1.5, the apex is 1.5 above centre and the base 3 wide each side.
                float num3 = (float)(ImageScaler.ScaleFactor * nl);
                PointF[] points = new PointF[3]
                {
                    new PointF(num - num3 * 2f, num2 - num3),
                    new PointF(num, num2 + num3),
                    new PointF(num + num3 * 2f, num2 - num3)
                };
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillPolygon(Palette.InkBrush, points);
                graphics.SmoothingMode = SmoothingMode.Default;
            }
        }
        catch
        {
            // The partly drawn bitmap is released here because nothing else holds it once null is
            // returned.
            g.Dispose();
            return null;
        }
        return g;
    }
}
