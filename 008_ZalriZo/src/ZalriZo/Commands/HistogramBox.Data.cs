using System.Drawing;

namespace ZalriZo.Commands
{
    /// <summary>
    /// The histogram the box shows and how a new one is put in.
    /// </summary>
    public sealed partial class HistogramBox
    {
        private MultiImageModel.Histogram _histogram = null!;

        /// <summary>
        /// Shows histogram with its handles at the given ratios (0 is the left end, 1 the right)
        /// and a red marker at value maxY (none when it lies outside the range).
        /// </summary>
        internal void fip(MultiImageModel.Histogram histogram, MultiImageModel.BrightnessMprStretch ratios, double maxY)
        {
            _histogram = histogram;
            _bmp?.Dispose();
            _bmp = new Bitmap(Width - 2, Height - _rangerHeight);
            // Ratio 0 and 1 sit on the first and last bin edges; the bitmap is drawn one pixel in.
            int minX = (int)_layoutLeftPadding + 1;
            int maxX = _bmp.Width - (int)_layoutLeftPadding + 1;
            _upperRuler.SetBounds(minX, maxX, Height - _rangerHeight);
            _lowerRuler.SetBounds(minX, maxX, Height - _rangerHeight);
            _upperRuler.Ratio = ratios.up;
            _lowerRuler.Ratio = ratios.low;
            MakeHistogram(maxY);
            Invalidate();
        }
    }
}
