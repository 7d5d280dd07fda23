using System;
using System.Windows.Forms;

/// <summary>
/// The run half of CalibrationForm: the first timer tick calibrates the open project's cloud over
/// its segments, keeps the offsets found and closes the form (OK when found, Cancel otherwise).
/// </summary>
internal partial class CalibrationForm
{
    private const int ImageWidth = 320;
    private const int ImageHeight = 240;

    private readonly ChunkIndexTable? chunkIndex;

    private void TimerTick(object sender, EventArgs e)
    {
        timer.Stop();
        var session = AppState2.Locale;
        calibrator = new AutoCalibrator(default(BlockStats), chunkIndex, ImageWidth, ImageHeight, progressBar);
        bool found = calibrator.Calibrate(session.Color, session.Segments, session.Index.First.Value.Time);
        if (found)
        {
            ResultX = calibrator.BestX;
            ResultY = calibrator.BestY;
            ResultZ = calibrator.BestZ;
        }
        DialogResult = found ? DialogResult.OK : DialogResult.Cancel;
        Close();
    }
}
