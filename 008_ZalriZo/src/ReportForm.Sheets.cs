using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

/// <summary>
/// The report forms ReportForm names but the first commit lacks, and the two pictures it puts in
/// them (the trajectory, drawn from the project's samples).
/// </summary>
internal partial class ReportForm
{
    //작업 개요 (시작 일자와 궤적 그림)
    private void CreateSecondSheet(ReportRow t, DateTime startTime)
    {
        using (var image = RenderTrajectoryImage(1024, 836))
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[3, 5].Value = _reportSettings.WorkName;
            hSheet[3, 23].Value = startTime.ToFormatText("yyyy-MM-dd");
            hSheet[4, 5].Value = _reportSettings.AreaName;
            hSheet[4, 23].Value = _reportSettings.OperatorName;
            if (image != null)
                SetColumnPictureShape(hSheet[6, 1], 600, image);
            templateBook.Save(savePath);
        }
    }

    //검사점 측정 결과 (사용하는 검사점)
    private void CreateMeasurementSheet(ReportRow t)
    {
        WriteSeriesSheet(t, LoadSeries(true));
    }

    //검사점 측정 결과 (제외한 검사점)
    private void CreateBasicSheet(ReportRow t)
    {
        WriteSeriesSheet(t, LoadSeries(false));
    }

    private void CreateCrewSheet(ReportRow t)
    {
        CreateWorkerOneSheet(t);
    }

    private void CreateThirdSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[4, 7].Value = _reportSettings.AreaName;
            hSheet[4, 24].Value = _reportSettings.PlanOrganization;
            hSheet[5, 24].Value = _reportSettings.ManagerName;
            templateBook.Save(savePath);
        }
    }

    private void CreateFourthSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[4, 7].Value = _reportSettings.AreaName;
            hSheet[4, 24].Value = _reportSettings.Place;
            hSheet[5, 24].Value = _reportSettings.Weather;
            hSheet[5, 30].Value = _reportSettings.Temperature;
            templateBook.Save(savePath);
        }
    }

    // One row per check point from row 8 on: name, Y, X, Z, then count, mean and RMS of its
    // flagged points; no table (no Series.dat, or no check point of the kind) leaves the rows empty.
    private void WriteSeriesSheet(ReportRow t, SeriesTable series)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[4, 5].Value = _reportSettings.AreaName;
            hSheet[4, 26].Value = _reportSettings.WorkOrganization;
            for (var row = 0; series != null && row < series.RowCount; row++)
            {
                var count = series.ComputeStatistics(row, out var mean, out var rms, out _, out _);
                series.GetSample(row, out var x, out var y, out var z);
                hSheet[row + 8, 1].Value = series.GetRowName(row);
                hSheet[row + 8, 5].Value = y.To(3);
                hSheet[row + 8, 11].Value = x.To(3);
                hSheet[row + 8, 17].Value = z.To(3);
                hSheet[row + 8, 23].Value = count;
                hSheet[row + 8, 26].Value = mean.To(3);
                hSheet[row + 8, 29].Value = rms.To(3);
            }
            templateBook.Save(savePath);
        }
    }

    // The whole trajectory in black on white, north up; null without a trajectory.
    private static Image RenderMainImage(int width, int height)
    {
        return RenderSamples(width, height, null);
    }

    // The trajectory with the enabled segments drawn over it in red.
    private static Image RenderTrajectoryImage(int width, int height)
    {
        var segments = AppState2.AppPaths.ImuInfo.Segments.Where(x => x.IsEnabled).ToList();
        return RenderSamples(width, height, segments);
    }

    private static Image RenderSamples(int width, int height, List<SegmentRange> segments)
    {
        var index = AppState2.AppPaths.Index;
        if (index == null || index.Count < 2)
            return null;
        var samples = new List<LogSample>();
        for (var node = index.First; node != null; node = node.Next)
            samples.Add(node.Value);
        double minX = samples.Min(s => s.X), maxX = samples.Max(s => s.X);
        double minY = samples.Min(s => s.Y), maxY = samples.Max(s => s.Y);
        // One scale for both axes, with a 20-pixel margin.
        var scale = Math.Min((width - 40) / Math.Max(maxX - minX, 1e-9), (height - 40) / Math.Max(maxY - minY, 1e-9));
        PointF ToPixel(LogSample s) => new PointF((float)(20 + (s.X - minX) * scale), (float)(height - 20 - (s.Y - minY) * scale));

        var bitmap = new Bitmap(width, height);
        using (var g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            g.DrawLines(Pens.Black, samples.Select(ToPixel).ToArray());
            if (segments != null)
            {
                using (var pen = new Pen(Color.Red, 3f))
                {
                    foreach (var segment in segments)
                    {
                        var part = samples.Where(s => s.Time >= segment.StartTicks && s.Time <= segment.EndTicks).Select(ToPixel).ToArray();
                        if (part.Length > 1)
                            g.DrawLines(pen, part);
                    }
                }
            }
        }
        return bitmap;
    }
}
