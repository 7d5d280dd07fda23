/*
 * Searches for the three-dimensional offset (x, y, z) that gives the lowest pixel cost between two
 * rendered images, working in stages with ever smaller steps. Calibrate has FrameCapture render
 * each trial offset into two pinned byte buffers. It then hands the offset to CostEvaluator, which
 * compares the buffers row by row in parallel and keeps a sorted list of the six lowest-scoring
 * offsets. Each stage seeds its search from that list, so the stages must run in order and share
 * one evaluator. Progress and cancellation go through the ProgressBar and the CancelRequested
 * flag, and the winning offset ends up in BestX, BestY and BestZ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;

internal sealed partial class AutoCalibrator
{
    private const string CalibrationName = "TdotAutoCalib";
    private const int StepTimeoutMs = 1500;
    private const int PollIntervalMs = 500;

    private readonly int imageWidth;
    private readonly int imageHeight;
    private readonly ProgressBar progressBar;

    private bool cancelRequested;
    private double bestX;
    private double bestY;
    private double bestZ;

    internal AutoCalibrator(BlockStats stats, ChunkIndexTable? chunks, int width, int height, ProgressBar progress)
    {
        blockStats = stats;
        chunkIndex = chunks;
        imageWidth = width;
        imageHeight = height;
        progressBar = progress;
    }

    /// <summary>
    /// Written from outside, for example by the dialog's cancel button, and read only inside
    /// progress checks, so a cancel takes effect at the next checked step.
    /// </summary>
    internal bool CancelRequested
    {
        private get
        {
            return cancelRequested;
        }
        set
        {
            cancelRequested = value;
        }
    }

    /// <summary>
    /// BestX, BestY and BestZ are assigned only when Calibrate reaches its end; a rejected or
    /// cancelled run leaves them unchanged.
    /// </summary>
    internal double BestX
    {
        get
        {
            return bestX;
        }
        private set
        {
            bestX = value;
        }
    }

    internal double BestY
    {
        get
        {
            return bestY;
        }
        private set
        {
            bestY = value;
        }
    }

    internal double BestZ
    {
        get
        {
            return bestZ;
        }
        private set
        {
            bestZ = value;
        }
    }

    /// <summary>
    /// Returns false when a score is rejected or the user cancels, and true once every stage has
    /// finished. Stage one sweeps x alone; stage two sweeps y and z around the four best x values;
    /// stages three and four refine x, then y and z, in 0.1 steps within ±0.4; stage five searches
    /// a 0.02 grid within ±0.05, and a last 0.01 pass checks the 27 neighbouring points.
    /// </summary>
    internal unsafe bool Calibrate(ScanCloud host, SegmentList segments, long id)
    {
        // Four bytes per pixel, width*height*4 in total, which matches the width*4 row stride that
        // CostEvaluator walks.
        byte[]
            firstImage = new byte[imageWidth * imageHeight * 4],
            secondImage = new byte[imageWidth * imageHeight * 4];
        // 1242 is the nominal count of counted steps: 11 + 4×11×11 (484) + 5×9 (45) + 6×9×9 (486)
        // + 6×6×6 (216). The bar therefore fills at the last counted render; the final 27-point
        // pass is not counted.
        progressBar.Maximum = 1242;
        progressBar.Step = 1;

        long startTime = Environment.TickCount;
        int step = 0;

        using (FrameCapture capture = new FrameCapture(host, blockStats, imageWidth, imageHeight))
        {
            capture.Setup(segments, id, chunkIndex);

            // Pinning keeps both buffers at fixed addresses; the evaluator stores raw row pointers
            // into them, so it may only be used inside this block.
            fixed (byte*
                firstPtr = firstImage,
                secondPtr = secondImage)
            {
                CostEvaluator evaluator = new CostEvaluator(firstPtr, secondPtr, imageWidth, imageHeight);

                // The 4.01 bound absorbs floating-point drift from the repeated 0.8 additions, so
                // 4.0 itself is still tried: 11 values of x, with y and z held at 0.
                for (double x = -4.0; x <= 4.01; x += 0.8)
                {
                    step++;
                    capture.Render(x, 0.0, 0.0, firstPtr, secondPtr, false);

                    if (!evaluator.Evaluate(x, 0.0, 0.0) || !ReportProgressAndContinue(startTime, step))
                    {
                        return false;
                    }
                }

                // Only slots 0 to 3 seed stage two; the two default entries are overwritten before
                // they are read.
                CalibrationPoint[]
                    candidates = new CalibrationPoint[6]
                    {
                        evaluator.GetCandidate(0),
                        evaluator.GetCandidate(1),
                        evaluator.GetCandidate(2),
                        evaluator.GetCandidate(3),
                        default(CalibrationPoint),
                        default(CalibrationPoint)
                    };

                // Every seed here comes from the x-only sweep and so has Y and Z of 0; only its X
                // is used, with y and z taking the same 11-value grid.
                for (int candidate = 0; candidate < 4; candidate++)
                {
                    for (double y = -4.0; y <= 4.01; y += 0.8)
                    {
                        for (double z = -4.0;  z <= 4.01; z += 0.8)
                        {
                            step++;
                            capture.Render(candidates[candidate].X, y, z, firstPtr, secondPtr, false);

                            if (!evaluator.Evaluate(candidates[candidate].X, y, z) || !ReportProgressAndContinue(startTime, step))
                            {
                                return false;
                            }
                        }
                    }
                }

                // The list is reread because stage-two scores may have reordered or replaced the
                // stage-one entries.
                candidates[0] = evaluator.GetCandidate(0);
                candidates[1] = evaluator.GetCandidate(1);
                candidates[2] = evaluator.GetCandidate(2);
                candidates[3] = evaluator.GetCandidate(3);
                candidates[4] = evaluator.GetCandidate(4);

                for (int candidate = 0; candidate < 5; candidate++)
                {
                    // Nine x values per seed, from X-0.4 to X+0.4 in 0.1 steps, with the +0.41
                    // bound again covering drift. Where the windows of two seeds overlap, the
                    // evaluator skips positions it has already scored.
                    for (double x = candidates[candidate].X - 0.4; x < (candidates[candidate].X + 0.41); x += 0.1)
                    {
                        step++;
                        capture.Render(x, candidates[candidate].Y, candidates[candidate].Z, firstPtr, secondPtr, false);

                        if (!evaluator.Evaluate(x, candidates[candidate].Y, candidates[candidate].Z) || !ReportProgressAndContinue(startTime, step))
                        {
                            return false;
                        }
                    }
                }

                candidates[0] = evaluator.GetCandidate(0);
                candidates[1] = evaluator.GetCandidate(1);
                candidates[2] = evaluator.GetCandidate(2);
                candidates[3] = evaluator.GetCandidate(3);
                candidates[4] = evaluator.GetCandidate(4);
                candidates[5] = evaluator.GetCandidate(5);

                // A 9 × 9 grid of y and z around each of the six seeds, at the seed's own fixed X.
                for (int candidate = 0; candidate < 6; candidate++)
                {
                    for (double y = candidates[candidate].Y - 0.4; y < (candidates[candidate].Y + 0.41); y += 0.1)
                    {
                        for (double z = candidates[candidate].Z - 0.4; z < (candidates[candidate].Z + 0.41); z += 0.1)
                        {
                            step++;
                            capture.Render(candidates[candidate].X, y, z, firstPtr, secondPtr, false);

                            if (!evaluator.Evaluate(candidates[candidate].X, y, z) || !ReportProgressAndContinue(startTime, step))
                            {
                                return false;
                            }
                        }
                    }
                }

                // From here on, only the single best point is refined.
                CalibrationPoint best = evaluator.GetCandidate(0);

                // Steps of 0.02 starting at -0.05 give six values per axis (-0.05, -0.03, -0.01,
                // 0.01, 0.03, 0.05), so 216 renders; the centre point itself is not on this grid.
                for (double x = best.X - 0.05; x < (best.X + 0.051); x += 0.02)
                {
                    for (double y = best.Y - 0.05; y < (best.Y + 0.051); y += 0.02)
                    {
                        for (double z = best.Z - 0.05; z < (best.Z + 0.051); z += 0.02)
                        {
                            step++;
                            capture.Render(x, y, z, firstPtr, secondPtr, false);

                            if (!evaluator.Evaluate(x, y, z) || !ReportProgressAndContinue(startTime, step))
                            {
                                return false;
                            }
                        }
                    }
                }

                best = evaluator.GetCandidate(0);

                // Three values per axis (-0.01, 0, +0.01) around the new best, 27 renders in all.
                // There is no progress update or cancel check here, so this pass runs to the end
                // unless a score is rejected.
                for (double x = best.X - 0.01; x < (best.X + 0.011); x += 0.01)
                {
                    for (double y = best.Y - 0.01; y < (best.Y + 0.011); y += 0.01)
                    {
                        for (double z = best.Z - 0.01; z < (best.Z + 0.011); z += 0.01)
                        {
                            capture.Render(x, y, z, firstPtr, secondPtr, false);

                            if (!evaluator.Evaluate(x, y, z))
                            {
                                return false;
                            }
                        }
                    }
                }

                best = evaluator.GetCandidate(0);
                BestX = best.X;
                BestY = best.Y;
                BestZ = best.Z;
                progressBar.Value = 0;
            }
        }

        return true;
    }

    /// <summary>
    /// Elapsed time is measured from the start of the whole calibration, not from the last report.
    /// For the first 500 ms every call returns true without touching the UI. After that, every call
    /// sets the bar, pumps the message queue with Application.DoEvents so the cancel click can run,
    /// and returns false once CancelRequested is set.
    /// </summary>
    private bool ReportProgressAndContinue(long startTime, int step)
    {
        long elapsed = (Environment.TickCount - startTime);

        if (elapsed > 500)
        {
            progressBar.Value = step;
            Application.DoEvents();
            return !CancelRequested;
        }

        return true;
    }

    /// <summary>
    /// One scored trial offset, where a lower Score is better; long.MaxValue marks a slot that is
    /// still empty.
    /// </summary>
    private struct CalibrationPoint
    {
        internal readonly long Score;
        internal readonly double X;
        internal readonly double Y;
        internal readonly double Z;

        internal CalibrationPoint(long score, double x, double y, double z)
        {
            Score = score;
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// Requests an OpenGL 4.5 context with 24-bit colour, a 24-bit depth buffer and a white
    /// background.
    /// </summary>
    private sealed class CalibrationGlControl : GLControl
    {
        private const int MajorVersion = 4;
        private const int MinorVersion = 5;

        public CalibrationGlControl(int width, int height) : base(new GraphicsMode(new ColorFormat(24), 24), MajorVersion, MinorVersion, GraphicsContextFlags.Default)
        {
            BackColor = Color.White;
            Width = width;
            Height = height;
        }
    }

    /// <summary>
    /// Scores an offset by comparing the two pixel buffers, and keeps the six best offsets ordered
    /// by ascending score.
    /// </summary>
    private class CostEvaluator
    {
        private const int CandidateCount = 6;

        private readonly int rowWidth;
        private readonly int rowCount;
        private readonly RowComparer[] rows;
        private readonly CalibrationPoint[] bestCandidates = new CalibrationPoint[CandidateCount];
        /// <summary>
        /// Keys are built from the offset rounded to two decimals, so trial positions that round to
        /// the same values count as one and are scored only once.
        /// </summary>
        private readonly HashSet<string> evaluatedKeys = new HashSet<string>();

        /// <summary>
        /// The pointers must address buffers of at least width*height*4 bytes that stay pinned for
        /// as long as the evaluator is used.
        /// </summary>
        internal unsafe CostEvaluator(byte* first, byte* second, int width, int height)
        {
            rowWidth = width;
            rowCount = height;

            for (int index = 0; index < CandidateCount; index++)
            {
                bestCandidates[index] = new CalibrationPoint(long.MaxValue, 0.0, 0.0, 0.0);
            }

            int stride = (width * 4);
            rows = new RowComparer[height];

            // Each RowComparer gets the start of its own row in both buffers, so rows can be
            // processed in parallel with no shared state.
            for (int row = 0; row < height; row++)
            {
                rows[row] = new RowComparer(first, second);
                first += stride;
                second += stride;
            }
        }

        internal CalibrationPoint GetCandidate(int index)
        {
            return bestCandidates[index];
        }

        /// <summary>
        /// Returns true for a key it has seen before, without rescoring. It returns false only when
        /// the score is negative, and only after showing a message. The score is the mean signed
        /// difference over the compared pixels times 1,000,000, truncated; when no pixel is
        /// compared, the score is 0.
        /// </summary>
        internal bool Evaluate(double x, double y, double z)
        {
            double roundedX = Math.Round(x, 2);
            double roundedY = Math.Round(y, 2);
            double roundedZ = Math.Round(z, 2);
            string key = string.Format(ResourceStrings.fzy(39414), roundedX, roundedY, roundedZ);

            if (evaluatedKeys.Contains(key))
            {
                return true;
            }

            evaluatedKeys.Add(key);

            // Each row resets and refills only its own totals, and Parallel.ForEach returns only
            // after every row is done, so the sums below see complete values.
            Parallel.ForEach(rows, ComputeRowDifference);

            double totalDifference = 0.0;
            int sampleCount = 0;

            for (int row = 0; row < rowCount; row++)
            {
                totalDifference += rows[row].TotalDifference;
                sampleCount += rows[row].SampleCount;
            }

            long score = 0;

            if (sampleCount > 0)
            {
                // Example: a mean difference of 0.0025 gives a score of 2500.
                score = (long)((totalDifference / sampleCount) * 1000000);
            }

            if (score < 0)
            {
                MessageHelper.__nbd7333b06d436e7cae2560e0(new string[] { ResourceStrings.fzy(39370) });
                return false;
            }

            // Sorted insertion: the new point goes into the first slot whose score is strictly
            // higher, later entries shift down one place and the last one drops off. With equal
            // scores the older point stays ahead, and a score no lower than the sixth entry is
            // discarded.
            for (int slot = 0; slot < CandidateCount; slot++)
            {
                if (bestCandidates[slot].Score > score)
                {
                    for (int shift = (CandidateCount - 1); (shift >= (slot + 1)); shift--)
                    {
                        bestCandidates[shift] = bestCandidates[shift - 1];
                    }

                    // The rounded coordinates are stored, so later stages search around
                    // two-decimal values.
                    bestCandidates[slot] = new CalibrationPoint(score, roundedX, roundedY, roundedZ);
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Treats the four channels, each in 0..1, as base-255 digits with red the most
        /// significant, then maps the sum onto roughly -256..256. Example: red 0.5 with the others
        /// 0 gives 0; red 1 gives 256.
        /// </summary>
        private static double ToScalar(double red, double green, double blue, double alpha)
        {
            double redPart = red;
            double greenPart = (green / 255.0);
            double bluePart = (blue / 65025.0);
            double alphaPart = (alpha / 16581375.0);

            return ((redPart + greenPart + bluePart + alphaPart) * 512.0 - 256.0);
        }

        /// <summary>
        /// Pixels where either image has 255 in all of its first three bytes are left out, so only
        /// pixels that are not pure white in both images count.
        /// </summary>
        private unsafe void ComputeRowDifference(RowComparer row)
        {
            byte*
                firstRow = row.PointerA,
                secondRow = row.PointerB;

            row.Reset();

            byte* first = firstRow, second = secondRow;

            for (int column = 0; column < rowWidth; column++)
            {
                if (first[0] != 255 || first[1] != 255 || first[2] != 255)
                {
                    if (second[0] != 255 || second[1] != 255 || second[2] != 255)
                    {
                        // Bytes 2, 1, 0 and 3 feed the red, green, blue and alpha parameters, so
                        // each pixel is read as B, G, R, A in memory.
                        double firstValue = ToScalar(first[2] / 255.0, first[1] / 255.0, first[0] / 255.0, first[3] / 255.0);
                        double secondValue = ToScalar(second[2] / 255.0, second[1] / 255.0, second[0] / 255.0, second[3] / 255.0);
                        row.AddDifference(firstValue - secondValue);
                    }
                }

                first += 4;
                second += 4;
            }
        }

        /// <summary>
        /// Per-row accumulator; during an evaluation only the thread that processes its row writes
        /// to it.
        /// </summary>
        internal class RowComparer
        {
            private readonly unsafe byte* pointerA;
            private readonly unsafe byte* pointerB;
            private double totalDifference;
            private int sampleCount;

            internal unsafe RowComparer(byte* first, byte* second)
            {
                pointerA = first;
                pointerB = second;
            }

            internal unsafe byte* PointerA
            {
                get { return pointerA; }
            }

            internal unsafe byte* PointerB
            {
                get { return pointerB; }
            }

            internal double TotalDifference
            {
                get
                {
                    return totalDifference;
                }
                private set
                {
                    totalDifference = value;
                }
            }

            internal int SampleCount
            {
                get
                {
                    return sampleCount;
                }
                private set
                {
                    sampleCount = value;
                }
            }

            /// <summary>
            /// Called at the start of each row pass, so totals never carry over from one offset to
            /// the next.
            /// </summary>
            internal void Reset()
            {
                TotalDifference = 0.0;
                SampleCount = 0;
            }
            
            internal void AddDifference(double difference)
            {
                TotalDifference += difference;
                SampleCount += 1;
            }
        }
    }

    private sealed partial class FrameCapture : IDisposable
    {
        private readonly int frameWidth;
        private readonly int frameHeight;
        private CalibrationGlControl glControl;

        internal FrameCapture(ScanCloud host, BlockStats stats, int width, int height)
        {
            panelHost = host;
            blockStats = stats;
            frameWidth = width;
            frameHeight = height;
        }

        /// <summary>
        /// Any of these members may be null, so each one is disposed only if it is set.
        /// </summary>
        public void Dispose()
        {
            glControl?.Dispose();
            hostComponent?.Dispose();
            firstResource?.Dispose();
            secondResource?.Dispose();
            thirdResource?.Dispose();
        }

        /// <summary>
        /// Writes the current back buffer to a PNG under the application folder, named from a
        /// resource prefix, the frame index and a resource suffix. Pack alignment 4 matches the
        /// four-byte row padding of a 24bpp Bitmap and is set back to 1 afterwards. GL rows start
        /// at the bottom, so Rotate180FlipX, which amounts to a vertical flip, turns the image
        /// upright.
        /// </summary>
        [System.Security.SecurityCritical]
        private void SaveFrame(int frameIndex)
        {
            using (Bitmap bitmap = new Bitmap(frameWidth, frameHeight))
            {
                BitmapData data = bitmap.LockBits(
                    new Rectangle(0, 0, frameWidth, frameHeight),
                    ImageLockMode.WriteOnly,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                ReadBufferMode mode = ReadBufferMode.Back;
                GL.ReadBuffer(mode);
                GL.PixelStore(PixelStoreParameter.PackAlignment, 4);

                GL.ReadPixels(0, 0, frameWidth, frameHeight, OpenTK.Graphics.OpenGL4.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);
                GL.PixelStore(PixelStoreParameter.PackAlignment, 1);
                bitmap.UnlockBits(data);

                bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                string path = Path.Combine(AppState2.AppPaths.gxv, $"{ResourceStrings.fzy(39300)}{frameIndex}{ResourceStrings.fzy(39313)}");
                bitmap.Save(path, ImageFormat.Png);
            }
        }
    }
}
