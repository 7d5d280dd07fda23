/*
 * Fills Excel templates with data about the current case and saves them as report workbooks. The
 * form lists sixteen template codes in a grid with check boxes. When the user clicks Create and
 * picks an output folder, CreateReport loads the key=value texts and the report settings, then
 * runs one Create*Sheet method per code. Each of these methods loads its template through
 * LoadTemplate, writes cells and images, and saves the result as "~Report_<code>.xlsx". Only after
 * every sheet succeeds does RenameReports turn these temp files into "Report_<code>.xlsx", and
 * DeleteTempReports runs afterwards in every case. The sheet methods depend on four fields:
 * _texts, _reportSettings, _templateFolderpath (set in OnShown) and _outFolderPath (set just
 * before CreateReport), so all four must be set before any sheet is built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalriZo.Data;
using ZalriZo.Properties;
using C1.C1Excel;

internal partial class ReportForm : ActivationAwareForm //프로젝트 리포트 폼
{
    /// <summary>
    /// One entry per template code. The grid binds to this list and edits each entry's Selected
    /// flag, and LoadTemplate and RenameReports read that flag to decide which workbooks to
    /// produce.
    /// </summary>
    private readonly List<ReportRow> _reportTargets = new List<ReportRow>(); //리포트 목록
    /// <summary>
    /// Holds the lookup table filled by LoadTexts. Its keys are stored already lowercased and
    /// without spaces, so lookups must go through GetText, which normalizes the key the same way.
    /// </summary>
    private readonly Dictionary<string, string> _texts = new Dictionary<string, string>(); //문자열 참조
    /// <summary>
    /// Reloaded at the start of every CreateReport run, so changes made in the settings dialog take
    /// effect on the next build.
    /// </summary>
    private ReportSettings _reportSettings; //리포트 설정
    /// <summary>
    /// Ends with a backslash, so Path.Combine with "&lt;code&gt;.xlsx" yields a file directly
    /// inside the template folder.
    /// </summary>
    private string _templateFolderpath = ""; //리포트 템플릿 폴더 경로
    /// <summary>
    /// Remains null until the user confirms a folder in ReportCreateButtonClick. LoadTemplate,
    /// RenameReports and DeleteTempReports all combine paths with this field.
    /// </summary>
    private string _outFolderPath; //리포트 출력 폴더 경로

    internal ReportForm()
    {
        InitializeComponent();
        // Copies the Normal colors into the Highlight and Focus styles, so a selected or focused
        // row looks the same as any other row.
        _reportGrid.Styles.Highlight.ForeColor = _reportGrid.Styles.Normal.ForeColor;
        _reportGrid.Styles.Highlight.BackColor = _reportGrid.Styles.Normal.BackColor;
        _reportGrid.Styles.Focus.ForeColor = _reportGrid.Styles.Normal.ForeColor;
        _reportGrid.Styles.Focus.BackColor = _reportGrid.Styles.Normal.BackColor;

        //리포트 양식 목록
        _reportTargets.Add(new ReportRow("01", "양식 01"));
        _reportTargets.Add(new ReportRow("02", "양식 02"));
        _reportTargets.Add(new ReportRow("03", "양식 03"));
        _reportTargets.Add(new ReportRow("04", "양식 04"));
        _reportTargets.Add(new ReportRow("05", "양식 05"));
        _reportTargets.Add(new ReportRow("06", "양식 06"));
        _reportTargets.Add(new ReportRow("07", "양식 07"));
        _reportTargets.Add(new ReportRow("08", "양식 08"));
        _reportTargets.Add(new ReportRow("09", "양식 09"));
        _reportTargets.Add(new ReportRow("10", "양식 10"));
        _reportTargets.Add(new ReportRow("11", "양식 11"));
        _reportTargets.Add(new ReportRow("12", "양식 12"));
        _reportTargets.Add(new ReportRow("13", "양식 13"));
        _reportTargets.Add(new ReportRow("14", "양식 14"));
        _reportTargets.Add(new ReportRow("15", "양식 15"));
        _reportTargets.Add(new ReportRow("16", "양식 16"));
        // List<T> raises no change events, so any later change to the entries needs a
        // ResetBindings call on _reportList before the grid shows it.
        _reportList.DataSource = _reportTargets;
        _reportGrid.DataSource = _reportList;
        // Narrows the first bound column to 40 pixels, and ExtendLastCol in the designer gives the
        // remaining width to the last column.
        _reportGrid.Cols[0].Width = 40;
    }

    //표준 양식 리포트를 지정한 파일로 저장
    internal static void BuildReportFile(string savePathFileName)
    {
        // Looks only in the "Template" folder, not in the "Templates" fallback used by OnShown,
        // because this static path runs without the form.
        var templatePath = Path.Combine(Application.StartupPath + "\\Template\\", "07.xlsx");
        if (!File.Exists(templatePath))
            throw new FileNotFoundException(templatePath);
        // Removes any existing target before the save. Unlike the form path, this writes straight
        // to the final name with no temp file.
        if (File.Exists(savePathFileName))
            File.Delete(savePathFileName);

        // Loads the report settings from disk, since this static method cannot read the form's
        // _reportSettings field.
        var reportSettings = ReportSettings.Load(AppState2.AppPaths.ReportSettingsPath, null);
        using (var templateBook = new C1XLBook())
        {
            templateBook.Load(templatePath);
            BuildStandardSheet(templateBook, savePathFileName, reportSettings);
        }
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);

        // Tries "Template" first and falls back to "Templates". If neither folder exists, the form
        // shows an error and closes itself before the user can start a build.
        _templateFolderpath = Application.StartupPath + "\\Template\\";
        if (!Directory.Exists(_templateFolderpath))
        {
            _templateFolderpath = Application.StartupPath + "\\Templates\\";
            if (!Directory.Exists(_templateFolderpath))
            {
                MessageHelper.ShowError(Resources.ReportCreatingError);
                Close();
            }
        }
    }

    private void AllSelectButtonClick(object sender, EventArgs e)
    {
        foreach (var item in _reportTargets)
            item.Selected = true;
        // Passing false means only the item values changed, not the property layout, so the grid
        // redraws its check boxes from the list.
        _reportList.ResetBindings(false);
    }

    private void AllUnselectButtonClick(object sender, EventArgs e)
    {
        foreach (var item in _reportTargets)
            item.Selected = false;
        _reportList.ResetBindings(false);
    }

    private void ReportSettingsButtonClick(object sender, EventArgs e)
    {
        using (var form = new ReportSettingsDialog())
            form.ShowDialog(this);
    }

    private void ReportCreateButtonClick(object sender, EventArgs e)
    {
        //경로 불러오기 및 선택
        var isValid = !string.IsNullOrEmpty(AppState2.AppPaths.Settings.DefaultReportFolderPath);
        if (isValid)
            isValid = Directory.Exists(AppState2.AppPaths.Settings.DefaultReportFolderPath);
        if (isValid)
            _folderBrowserDialog.SelectedPath = AppState2.AppPaths.Settings.DefaultReportFolderPath;
        else
            _folderBrowserDialog.SelectedPath = Path.GetDirectoryName(AppState2.AppPaths.CurrentCase.InsFilePath);
        // If the dialog is cancelled, nothing is saved and the form stays open.
        if (_folderBrowserDialog.ShowDialog(this) != DialogResult.OK) return;
        // Stores the chosen folder as the new default and raises SettingsChanged, so the rest of
        // the app sees the change before the build starts.
        AppState2.AppPaths.Settings.DefaultReportFolderPath = _folderBrowserDialog.SelectedPath;
        AppState2.RaiseNotified(this, AppEvent.SettingsChanged, null);
        _outFolderPath = _folderBrowserDialog.SelectedPath;

        // On success the app shows a message and opens the output folder with Process.Start. On
        // failure CreateReport has already shown the error, and the form closes in both cases.
        if (CreateReport() == true)
        {
            MessageHelper.ShowInformation(Resources.ReportCreated);
            Process.Start(_outFolderPath);
        }
        Close();
    }

    private bool CreateReport()
    {
        // Sets a wait cursor for the build. The finally block restores the default cursor and
        // clears leftover temp files, whether the build succeeds or throws.
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            //문자열 참조 불러오기
            LoadTexts();

            //리포트 설정
            _reportSettings = ReportSettings.Load(AppState2.AppPaths.ReportSettingsPath, null);

            //시작 시간
            var startTime = DateTime.FromFileTimeUtc(AppState2.AppPaths.CurrentCase.LogStartTime);

            //각 시트 생성
            CreateMainSheet(_reportTargets.Find(x => x.Code == "01"), startTime);
            // Each Find returns the row with the given code. A null or unselected row makes the
            // matching method return without writing a file, as LoadTemplate shows. The first
            // exception stops the rest of the sheets and skips RenameReports.
            CreateSecondSheet(_reportTargets.Find(x => x.Code == "02"), startTime);
            CreateAreaSheet(_reportTargets.Find(x => x.Code == "03"));
            CreateSiteSheet(_reportTargets.Find(x => x.Code == "04"));
            CreateTrajectorySheet(_reportTargets.Find(x => x.Code == "05"), startTime);
            CreateOffsetSheet(_reportTargets.Find(x => x.Code == "06"));
            CreateStandardSheet(_reportTargets.Find(x => x.Code == "07"));
            CreateMeasurementSheet(_reportTargets.Find(x => x.Code == "08"));
            CreateCrewSheet(_reportTargets.Find(x => x.Code == "09"));
            CreateBasicSheet(_reportTargets.Find(x => x.Code == "10"));
            CreateWorkerSheet(_reportTargets.Find(x => x.Code == "11"));
            CreateObservationSheet(_reportTargets.Find(x => x.Code == "12"));
            CreateWorkerPanelSheet(_reportTargets.Find(x => x.Code == "13"));
            CreateThirdSheet(_reportTargets.Find(x => x.Code == "14"));
            CreateFourthSheet(_reportTargets.Find(x => x.Code == "15"));
            CreateSurveySheet(_reportTargets.Find(x => x.Code == "16"));

            //임시 파일을 리포트 파일로 변경
            RenameReports();
            // RenameReports runs only after every sheet has been saved. A failure partway through
            // therefore leaves earlier Report_ files in place and produces no new ones, because
            // the finally block deletes the temp files.
            return true;
        }
        catch (Exception ex)
        {
            // Any exception is shown to the user together with its message and turned into a false
            // result, so ReportCreateButtonClick does not open the folder.
            MessageHelper.ShowError(Resources.ReportCreatingError, ex.Message);
            return false;
        }
        finally
        {
            // Runs after RenameReports has moved the temp files, so on success it finds nothing to
            // delete. On failure it removes the partial ~Report_ files.
            DeleteTempReports();
            Cursor.Current = Cursors.Default;
        }
    }

    //문자열 참조 파일 읽기 (키=값)
    private void LoadTexts()
    {
        // Clears the dictionary first so no entries are left over from an earlier run. If the file
        // is missing, the dictionary stays empty and every GetText call returns an empty string.
        _texts.Clear();
        var path = Path.Combine(AppState2.AppPaths.ReportSettingsPath, "ReportTexts.txt");
        if (!File.Exists(path)) return;

        using (var reader = File.OpenText(path))
        {
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                if (string.IsNullOrWhiteSpace(line)) continue;
                // Splits at the first '=', so the value may contain more '=' signs. For example,
                // "SBET 2D = 0.05" is stored under the key "sbet2d" with the value "0.05".
                var index = line.IndexOf('=');
                // Only lines with a key before the '=' are kept. Keys are lowercased and stripped of
                // spaces the same way GetText does, and a later duplicate key overwrites an earlier one.
                if (index > 0)
                    _texts[line.Substring(0, index).ToLowerInvariant().Trim().Replace(" ", string.Empty)] = line.Substring(index + 1).Trim();
            }
        }
    }

    //템플릿 파일을 로딩한 시트에 정보 쓰기
    private void CreateMainSheet(ReportRow t, DateTime startTime)
    {
        // Renders the image before loading the template. When the row is not selected the method
        // returns at once and the using block still disposes the image.
        using (var image = RenderMainImage(1024, 740))
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[3, 5].Value = _reportSettings.WorkName;
            hSheet[3, 16].Value = $"{GetText("Tdot운용")}";
            hSheet[3, 23].Value = startTime.Year;
            hSheet[3, 28].Value = startTime.Month;
            hSheet[3, 31].Value = startTime.Day;
            hSheet[4, 28].Value = _reportSettings.Inspector1;
            hSheet[7, 9].Value = _reportSettings.UavDeviceName;
            hSheet[7, 23].Value = _reportSettings.UavDeviceID;
            hSheet[8, 9].Value = GetText("롤");
            hSheet[8, 23].Value = GetText("롤");
            hSheet[9, 9].Value = GetText("피치");
            hSheet[9, 23].Value = GetText("피치");
            hSheet[10, 9].Value = GetText("요");
            hSheet[10, 23].Value = GetText("요");
            hSheet[11, 11].Value = GetValue("쿼드");
            hSheet[11, 20].Value = GetValue("헥사");
            hSheet[11, 28].Value = GetValue("옥타");
            // These cells receive the raw setting strings, while row 18 passes the same settings
            // through GetData, which stores numeric text as a double.
            hSheet[12, 7].Value = _reportSettings.TakeOffTime;
            hSheet[13, 7].Value = _reportSettings.LandingTime;
            hSheet[18, 4].Value = GetData(_reportSettings.GroundSpeed);
            hSheet[18, 7].Value = GetData(_reportSettings.Altitude);
            hSheet[18, 11].Value = GetValue("지상기준 2D");
            hSheet[18, 15].Value = GetValue("지상기준 3D");
            hSheet[18, 20].Value = GetValue("절대기준 2D");
            hSheet[18, 25].Value = GetValue("절대기준 3D");
            hSheet[24, 4].Value = _reportSettings.GroundSpeed;
            hSheet[24, 7].Value = _reportSettings.Altitude;
            hSheet[24, 11].Value = GetValue("DB컨버터");
            hSheet[24, 15].Value = GetValue("보정 DB컨버터");
            hSheet[24, 20].Value = GetValue("SBET 2D");
            hSheet[24, 25].Value = GetValue("SBET 3D");
            hSheet[30, 4].Value = _reportSettings.GroundSpeed;
            hSheet[30, 7].Value = _reportSettings.Altitude;
            hSheet[30, 11].Value = GetValue("지상기준");
            hSheet[30, 15].Value = GetValue("절대기준");
            hSheet[30, 20].Value = GetValue("SBET수평");
            hSheet[30, 25].Value = GetValue("SBET고도");
            hSheet[36, 4].Value = _reportSettings.GroundSpeed;
            hSheet[36, 7].Value = _reportSettings.Altitude;
            hSheet[36, 11].Value = GetValue("DB컨버터수평");
            hSheet[36, 15].Value = GetValue("DB컨버터고도");
            hSheet[36, 20].Value = GetValue("보정DB컨버터수평");
            hSheet[36, 25].Value = GetValue("보정DB컨버터고도");

            // Checks the index against the ScnStatuses length before reading the array. If the
            // index is out of range, the start and end time cells keep their template content.
            if (_reportSettings.CalibScnIndex < AppState2.AppPaths.CurrentCase.ScnStatuses.Length)
            {
                var s = AppState2.AppPaths.CurrentCase.ScnStatuses[_reportSettings.CalibScnIndex];
                hSheet[12, 24].Value = DateTime.FromFileTimeUtc(s.StartTime).ToFormatText("HH:mm:ss.f");
                hSheet[13, 24].Value = DateTime.FromFileTimeUtc(s.EndTime).ToFormatText("HH:mm:ss.f");
            }

            //이미지 삽입
            if (image != null)
                SetRowPictureShape(hSheet[40, 1], 440, image);
            templateBook.Save(savePath);
        }
    }

    private void CreateAreaSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[3, 7].Value = _reportSettings.AreaName;
            hSheet[3, 24].Value = _reportSettings.WorkOrganization;
            hSheet[5, 24].Value = _reportSettings.ChiefName;
            hSheet[9, 12].Value = GetData(_reportSettings.Altitude);
            hSheet[11, 12].Value = GetData(_reportSettings.AltitudeAboveSea);
            hSheet[13, 12].Value = GetData(_reportSettings.GroundSpeed);
            hSheet[15, 12].Value = AppState2.AppPaths.ImuInfo.Accelerometer;
            hSheet[17, 12].Value = GetData(_reportSettings.Multiplicity);
            hSheet[19, 12].Value = GetValue("Quad");
            hSheet[21, 12].Value = AppState2.AppPaths.LiDARInfo.VLPModel;
            hSheet[23, 12].Value = GetValue("수직");
            hSheet[25, 12].Value = GetValue("수평 각분해능");
            hSheet[27, 12].Value = GetText("수평 각분해능 고밀도");
            hSheet[33, 12].Value = GetText("수평 분해능");
            // Both inputs are stripped to digits and dots before parsing. For example, a speed of
            // 10 and a value of 20 give 10 / 20 * 100 = 50, which is formatted with To(1) and
            // followed by "cm".
            if (TryParseNumber(_reportSettings.GroundSpeed, out var speed)
                && TryParseNumber(GetText("수직"), out var hDensity))
                hSheet[29, 12].Value = (speed / hDensity * 100).To(1) + "cm";

            if (TryParseNumber(GetText("수직 분해능"), out var vAngle)
                && TryParseNumber(_reportSettings.Altitude, out var alti))
            {
                // The step is one thousandth of the angle. swath is altitude × tan(step), and
                // ptpSwath is the change in altitude × tan between half the angle and half the
                // angle plus one step. For example, radian = 0.5 and altitude 100 give swath ≈
                // 0.05 (5.0 after ×100) and ptpSwath ≈ 0.0533 (5.3), so the cell shows both
                // values.
                var radian = MathUtility.DegreeToRadian(vAngle);
                var step = radian / 1000.0;
                var swath = alti * Math.Tan(step);
                var ptpSwath = alti * (Math.Tan(radian / 2 + step) - Math.Tan(radian / 2));
                var swathText = (swath * 100).To(1);
                var ptpSwathText = (ptpSwath * 100).To(1);
                // If the two values round to the same text, the cell shows a single value.
                hSheet[31, 12].Value = swathText == ptpSwathText ? swathText + "cm" : swathText + "cm (P-P " + ptpSwathText + "cm";
            }

            templateBook.Save(savePath);
        }
    }

    private void CreateSiteSheet(ReportRow t)
    {
        // Both images are declared outside the try so the finally block can dispose them. This
        // also covers an early return for an unselected row. Image.FromFile keeps its file open
        // until the image is disposed.
        Image image = null;
        Image gcpImage = null;
        try
        {
            var imagePath = Path.Combine(AppState2.AppPaths.ReportSettingsPath, "Report3Image.png");
            if (File.Exists(imagePath))
                image = Image.FromFile(imagePath);
            imagePath = Path.Combine(AppState2.AppPaths.ReportSettingsPath, "Report3Gcp.png");
            if (File.Exists(imagePath))
                gcpImage = Image.FromFile(imagePath);

            using (var templateBook = LoadTemplate(t, out var savePath))
            {
                if (templateBook == null) return; //양식 선택하지 않은 경우
                var hSheet = templateBook.Sheets[0];
                hSheet[3, 1].Value = "지적재조사사업지구";
                hSheet[4, 1].Value = "관리점번호 (ELC)";
                hSheet[5, 6].Value = _reportSettings.SiteName;
                hSheet[5, 16].Value = _reportSettings.MapName;
                hSheet[5, 26].Value = _reportSettings.Observer1;

                hSheet[7, 6].Value = GetText("기준점지리좌표");
                hSheet[7, 16].Value = GetText("외곽점측지좌표");

                hSheet[7, 26].Value = _reportSettings.Inspector2;
                hSheet[9, 6].Value = _reportSettings.Location;
                hSheet[10, 6].Value = GetText("경계점");
                hSheet[11, 8].Value = GetValue("1위치(N)");
                hSheet[12, 8].Value = GetValue("1위치(E)");
                hSheet[11, 22].Value = GetValue("Δo(N)");
                hSheet[12, 22].Value = GetValue("Δo(E)");
                hSheet[13, 8].Value = GetValue("2위치(N)");
                hSheet[14, 8].Value = GetValue("2위치(E)");

                hSheet[15, 6].Value = GetText("관찰일시");
                hSheet[17, 6].Value = GetText("표지종류");
                hSheet[19, 6].Value = GetValue("측량기준일자");
                hSheet[19, 21].Value = GetText("작업일시");
                hSheet[21, 6].Value = GetText("m_3차원 측량기술규정");
                hSheet[21, 21].Value = GetText("객체선호도");
                hSheet[23, 6].Value = GetValue("drdgd");
                hSheet[23, 21].Value = GetValue("Y차표준좌표원점");

                if (image != null)
                    SetRowPictureShape(hSheet[27, 1], 309, image);

                //GCP 검증 이미지
                if (gcpImage != null)
                    SetRowPictureShape(hSheet[27, 16], 330, gcpImage);
                templateBook.Save(savePath);
            }
        }
        finally
        {
            image?.Dispose();
            gcpImage?.Dispose();
        }
    }

    private void CreateTrajectorySheet(ReportRow t, DateTime startTime)
    {
        // Uses only enabled segments, so the sheet numbers (index + 1) count enabled segments
        // only.
        var segments = AppState2.AppPaths.ImuInfo.Segments.Where(x => x.IsEnabled).ToList();
        using (var image = RenderTrajectoryImage(1024, 836))
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우

            //구간 24개마다 시트 추가
            var sheetCount = (segments.Count - 1) / 24 + 1;
            var segmentIndex = 0;
            for (var i = 1; i < sheetCount; i++)
            {
                // Every clone is copied from sheet 0 before any cell is written, so each added
                // sheet starts out as the blank template. The sheets are named "<name>_2", "_3"
                // and so on.
                var sheet = templateBook.Sheets[0].Clone();
                sheet.Name = templateBook.Sheets[0].Name + "_" + (i + 1);
                templateBook.Sheets.Add(sheet);
            }

            // Header fields and the image are repeated on every sheet. Only the segment rows
            // differ, because segmentIndex carries over between sheets.
            for (var i = 0; i < sheetCount; i++)
            {
                var hSheet = templateBook.Sheets[i];
                hSheet[3, 5].Value = _reportSettings.AreaName;
                hSheet[3, 17].Value = _reportSettings.WorkOrganization;
                hSheet[3, 29].Value = _reportSettings.ManagerName;
                hSheet[3, 39].Value = _reportSettings.OperatorName;
                hSheet[5, 5].Value = startTime.ToFormatText("yyyy-MM-dd");
                hSheet[5, 17].Value = _reportSettings.Place;
                hSheet[5, 39].Value = _reportSettings.TakeOffTime;
                hSheet[7, 39].Value = _reportSettings.LandingTime;
                hSheet[9, 39].Value = GetText("Tdot운용");
                hSheet[7, 5].Value = GetData(_reportSettings.Altitude);
                hSheet[7, 17].Value = GetData(_reportSettings.GroundSpeed);
                hSheet[8, 22].Value = _reportSettings.Weather;
                hSheet[8, 26].Value = _reportSettings.Temperature;
                hSheet[8, 30].Value = GetData(_reportSettings.WindSpeed);

                //왼쪽 구간 목록
                for (int index = segmentIndex, row = 12; index < segmentIndex + 12; index++, row += 2)
                {
                    if (index >= segments.Count) continue;
                    hSheet[row, 1].Value = index + 1;
                    hSheet[row, 4].Value = FileTimeHelper.FormatFileTimeCustom(segments[index].StartTicks);
                    hSheet[row, 8].Value = FileTimeHelper.FormatFileTimeCustom(segments[index].EndTicks);
                }
                segmentIndex += 12;

                //오른쪽 구간 목록
                for (int index = segmentIndex, row = 12; index < segmentIndex + 12; index++, row += 2)
                {
                    if (index >= segments.Count) continue;
                    hSheet[row, 12].Value = index + 1;
                    hSheet[row, 15].Value = FileTimeHelper.FormatFileTimeCustom(segments[index].StartTicks);
                    hSheet[row, 19].Value = FileTimeHelper.FormatFileTimeCustom(segments[index].EndTicks);
                }
                segmentIndex += 12;

                if (image != null)
                    SetRowPictureShape(hSheet[12, 23], 514, image);
            }

            templateBook.Save(savePath);
        }
    }

    private void CreateOffsetSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];

            hSheet[2, 9].Value = GetText("지상기준");
            hSheet[2, 16].Value = GetText("절대기준");
            hSheet[2, 24].Value = _reportSettings.PlanOrganization;
            hSheet[2, 33].Value = _reportSettings.ChiefName;
            hSheet[3, 1].Value = _reportSettings.WorkName;
            hSheet[3, 9].Value = _reportSettings.Altitude;
            hSheet[3, 24].Value = _reportSettings.WorkOrganization;
            hSheet[3, 33].Value = _reportSettings.Inspector1;
            hSheet[4, 13].Value = GetText("중복도");
            hSheet[5, 9].Value = GetText("samrgin");

            hSheet[8, 3].Value = FormatDate(GetText("에이후조정전면"));
            hSheet[8, 4].Value = FormatDate(GetText("에이후조정횡면"));
            hSheet[8, 7].Value = GetValue("최초진입시간");
            hSheet[9, 7].Value = GetValue("최초진입배터리");
            hSheet[8, 9].Value = GetValue("16채널(GPS)수신여부");
            hSheet[9, 9].Value = GetValue("채널수신시간");
            hSheet[8, 11].Value = GetValue("16채널(photo)수신여부");
            hSheet[9, 11].Value = GetValue("채널수신시간");
            hSheet[8, 13].Value = GetValue("EO수신여부");
            hSheet[9, 13].Value = GetValue("EO수신시간");
            hSheet[8, 15].Value = GetValue("LiDAR수신여부");
            hSheet[9, 15].Value = GetValue("LiDAR수신시간");
            hSheet[8, 17].Value = GetValue("IMU수신여부");
            hSheet[9, 17].Value = GetValue("IMU수신시간");
            hSheet[8, 19].Value = GetValue("Checker 가동여부");
            hSheet[8, 21].Value = GetValue("Nav Data 가동여부");
            hSheet[8, 23].Value = GetValue("비행시간(2400s)");
            hSheet[8, 27].Value = GetValue("위치 좌표(원점)");
            hSheet[9, 27].Value = GetValue("위치 좌표(종점)");
            hSheet[8, 29].Value = GetValue("수평 이격 거리");
            hSheet[9, 29].Value = GetValue("수평 이격 거리");
            hSheet[8, 31].Value = GetValue("라이다 수평 분해능");
            hSheet[9, 31].Value = GetValue("라이다 수평 분해능");
            hSheet[8, 33].Value = GetValue("관리자 확인");
            hSheet[9, 33].Value = GetValue("관리자 확인");
            hSheet[8, 35].Value = GetValue("라이다 수평 분해능");
            hSheet[9, 35].Value = GetValue("확인자");
            hSheet[8, 37].Value = GetValue("라이다 수평 분해능");
            hSheet[9, 37].Value = GetValue("검사점별");

            //3d off set
            var data = AppState2.AppPaths.CurrentCase.Report72Offset2.Split(',');
            if (data.Length == 3)
            {
                hSheet[28, 17].Value = $"-FL-5 : {data[0]}";
                hSheet[28, 19].Value = $"-FL-6 : {data[1]}";
                hSheet[28, 21].Value = $"-FL-7 : {data[2]}";
            }

            //3d off set one
            data = AppState2.AppPaths.CurrentCase.Report72Offset1.Split(',');
            if (data.Length == 3)
            {
                hSheet[28, 25].Value = $"-FL-5 : {data[0]}";
                hSheet[28, 27].Value = $"-FL-6 : {data[1]}";
                hSheet[28, 29].Value = $"-FL-7 : {data[2]}";
            }

            //3d boresight
            data = AppState2.AppPaths.CurrentCase.Report72Boresight.Split(',');
            if (data.Length == 3)
            {
                hSheet[28, 33].Value = $"FL-A : {data[0]}";
                hSheet[28, 35].Value = $"FL-B : {data[1]}";
                hSheet[28, 37].Value = $"FL-C : {data[2]}";
            }

            templateBook.Save(savePath);
        }
    }

    private void CreateStandardSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            // Shares the cell-writing code with BuildReportFile, but saves to the temp path so
            // RenameReports can produce the final name.
            BuildStandardSheet(templateBook, savePath, _reportSettings);
        }
    }

    private static void BuildStandardSheet(C1XLBook templateBook, string savePathFileName, ReportSettings reportSettings)
    {
        var hSheet = templateBook.Sheets[0];

        hSheet[4, 5].Value = reportSettings.AreaName;
        hSheet[4, 26].Value = reportSettings.WorkOrganization;
        hSheet[5, 26].Value = reportSettings.Worker1;
        hSheet[5, 37].Value = reportSettings.Inspector3;

        //지상 기준점(GCP) 목록과 차이 통계
        var gcpPath = Path.Combine(AppState2.AppPaths.ReportSettingsPath, "GCP.dat");
        // Without GCP.dat, only the header cells are filled and the workbook is still saved.
        if (File.Exists(gcpPath))
        {
            FileStream stream = null;
            try
            {
                // stream is set to null right after the BinaryReader takes it. The reader then
                // closes the stream, and the finally block disposes it only if creating the reader
                // failed.
                stream = File.OpenRead(gcpPath);
                using (var reader = new BinaryReader(stream))
                {
                    stream = null;
                    var minElevation = double.MaxValue;
                    var maxElevation = double.MinValue;
                    double elevationSigma = 0, elevationSigma2 = 0;
                    // Expected layout: an Int32 version, then two length-prefixed strings if the
                    // version is 1 or higher, then an Int32 count. After that, each point has a
                    // name string and four doubles.
                    var version = reader.ReadInt32();
                    if (version >= 1)
                    {
                        hSheet[7, 17].Value = reader.ReadString();
                        hSheet[7, 23].Value = reader.ReadString();
                    }

                    var count = reader.ReadInt32();
                    for (var i = 0; i < count; i++)
                    {
                        // Each point uses two rows, starting at row 8. Point 0 goes to row 8 and
                        // point 1 to row 10.
                        var rowIndex = i * 2 + 8;
                        hSheet[rowIndex, 1].Value = reader.ReadString();
                        var pointX = reader.ReadDouble();
                        var pointY = reader.ReadDouble();
                        var withGroundX = reader.ReadDouble();
                        var withGroundY = reader.ReadDouble();
                        hSheet[rowIndex, 5].Value = pointX.To(3);
                        hSheet[rowIndex, 11].Value = pointY.To(3);
                        hSheet[rowIndex, 17].Value = withGroundX.To(3);
                        hSheet[rowIndex, 23].Value = withGroundY.To(3);
                        // Both values pass through RoundTo(3) before the subtraction, so the
                        // difference is computed from the rounded figures.
                        var diff = withGroundY.RoundTo(3) - withGroundX.RoundTo(3);
                        hSheet[rowIndex, 29].Value = diff;

                        if (diff < minElevation) minElevation = diff;
                        if (diff > maxElevation) maxElevation = diff;
                        elevationSigma += diff;
                        elevationSigma2 += diff * diff;
                    }

                    double elevationAvg, elevationRMSE;
                    // Guards against division by zero. For example, diffs of 0.010 and -0.020 give
                    // an average of -0.005 and an RMSE of √((0.0001 + 0.0004) / 2) ≈ 0.0158.
                    if (count == 0)
                    {
                        elevationAvg = elevationRMSE = 0;
                    }
                    else
                    {
                        elevationAvg = elevationSigma / count;
                        elevationRMSE = Math.Sqrt(elevationSigma2 / count);
                    }

                    hSheet[26, 29].Value = count;
                    hSheet[28, 29].Value = elevationAvg.To(3);
                    hSheet[30, 29].Value = maxElevation.To(3);
                    hSheet[32, 29].Value = minElevation.To(3);
                    hSheet[34, 29].Value = elevationRMSE.To(3);
                }
            }
            finally
            {
                stream?.Dispose();
            }
        }
        templateBook.Save(savePathFileName);
    }

    private void CreateWorkerOneSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];

            hSheet[4, 7].Value = _reportSettings.AreaName;
            hSheet[4, 26].Value = _reportSettings.Worker1;
            hSheet[5, 26].Value = _reportSettings.Inspector3;
            templateBook.Save(savePath);
        }
    }

    private void CreateWorkerSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];
            hSheet[4, 5].Value = _reportSettings.AreaName;
            hSheet[4, 26].Value = _reportSettings.WorkOrganization;
            hSheet[5, 26].Value = _reportSettings.Worker2;
            hSheet[5, 37].Value = _reportSettings.Inspector4;

            //scale
            var scalePath = Path.Combine(AppState2.AppPaths.ReportSettingsPath, "Scale.dat");
            if (File.Exists(scalePath))
            {
                FileStream stream = null;
                try
                {
                    stream = File.OpenRead(scalePath);
                    using (var reader = new BinaryReader(stream))
                    {
                        stream = null;
                        // Reads and ignores the version. It then reads three strings, and the
                        // third one is also copied into three cells in row 32.
                        reader.ReadInt32(); //version
                        hSheet[8, 6].Value = reader.ReadString();
                        hSheet[8, 11].Value = reader.ReadString();
                        hSheet[8, 16].Value = reader.ReadString();
                        hSheet[32, 6].Value = hSheet[8, 16].Value;
                        hSheet[32, 16].Value = hSheet[8, 16].Value;
                        hSheet[32, 27].Value = hSheet[8, 16].Value;
                    }
                }
                finally
                {
                    stream?.Dispose();
                }
            }
            templateBook.Save(savePath);
        }
    }

    private void CreateObservationSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];

            hSheet[5, 6].Value = _reportSettings.InspectionPointName;
            hSheet[5, 17].Value = _reportSettings.MapName;
            hSheet[5, 27].Value = _reportSettings.Observer2;
            hSheet[7, 6].Value = _reportSettings.ObserveDate;
            hSheet[7, 17].Value = _reportSettings.SignType;
            hSheet[7, 27].Value = _reportSettings.Inspector5;
            templateBook.Save(savePath);
        }
    }

    private void CreateWorkerPanelSheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];

            hSheet[4, 7].Value = _reportSettings.AreaName;
            hSheet[4, 24].Value = _reportSettings.Worker3;
            hSheet[5, 24].Value = _reportSettings.Inspector6;
            templateBook.Save(savePath);
        }
    }

    private void CreateSurveySheet(ReportRow t)
    {
        using (var templateBook = LoadTemplate(t, out var savePath))
        {
            if (templateBook == null) return; //양식 선택하지 않은 경우
            var hSheet = templateBook.Sheets[0];

            hSheet[4, 7].Value = _reportSettings.AreaName;
            hSheet[4, 24].Value = _reportSettings.Worker4;
            hSheet[5, 24].Value = _reportSettings.Inspector7;
            hSheet[6, 7].Value = _reportSettings.SurveyingType;
            templateBook.Save(savePath);
        }
    }

    //선택된 양식의 템플릿을 로딩하고 임시 저장 경로를 지정
    private C1XLBook LoadTemplate(ReportRow t, out string savePath)
    {
        // A null or unselected row returns null with savePath set to null. Every caller checks for
        // null and returns without saving.
        if (t == null || !t.Selected)
        {
            savePath = null;
            return null;
        }

        var path = Path.Combine(_templateFolderpath, t.Code + ".xlsx"); //양식 경로
        // A missing template throws, which aborts the whole CreateReport run instead of skipping
        // only this sheet.
        if (!File.Exists(path))
            throw new FileNotFoundException(path);

        // Writes to a temp name with a "~" prefix. Any earlier temp file with that name is deleted
        // first so the Save call does not collide with it.
        savePath = Path.Combine(_outFolderPath, "~Report_" + t.Code + ".xlsx");
        if (File.Exists(savePath))
            File.Delete(savePath);

        var templateBook = new C1XLBook();
        templateBook.Load(path);
        return templateBook;
    }

    //임시 파일을 리포트 파일로 변경
    private void RenameReports()
    {
        // Every selected row must have its temp file by now. If one is missing, File.Move throws
        // and CreateReport reports the error. An existing Report_ file is deleted first, so the
        // new file replaces it.
        foreach (var item in _reportTargets)
        {
            if (!item.Selected) continue;
            var tempPath = Path.Combine(_outFolderPath, "~Report_" + item.Code + ".xlsx");
            var reportPath = Path.Combine(_outFolderPath, "Report_" + item.Code + ".xlsx");
            if (File.Exists(reportPath))
                File.Delete(reportPath);
            File.Move(tempPath, reportPath);
        }
    }

    //출력 폴더의 임시 리포트 파일 삭제
    private void DeleteTempReports()
    {
        // The pattern matches every "~Report_" file in the output folder, including files left
        // there by earlier runs.
        var existFiles = Directory.GetFiles(_outFolderPath, "~Report_*");

        foreach (var file in existFiles)
            File.Delete(file);
    }

    //숫자와 소수점만 남겨서 변환
    private static bool TryParseNumber(string text, out double value)
    {
        // Keeps only the digits and dots before parsing, so "12.5 m/s" becomes 12.5, while "1.2.3"
        // fails to parse. A null text makes the LINQ Where throw ArgumentNullException.
        return double.TryParse(new string(text.Where(x => char.IsDigit(x) || x == '.').ToArray()), out value);
    }

    private string GetText(string key)
    {
        // Normalizes the key the same way LoadTexts does. For example, "SBET 2D" and "sbet2d" find
        // the same entry, and a missing key returns an empty string.
        key = key.ToLowerInvariant().Trim().Replace(" ", string.Empty);
        if (_texts.ContainsKey(key))
            return _texts[key];
        return string.Empty;
    }

    private object GetValue(string key)
    {
        // Returns a double when the text parses, so Excel stores a number. Otherwise it returns
        // the original text, which is empty if the key is missing.
        var text = GetText(key).Trim();
        if (!string.IsNullOrEmpty(text) && double.TryParse(text, out var value))
            return value;
        return GetText(key);
    }

    private static object GetData(string text)
    {
        // Works like GetValue, but on a settings string. Numeric text becomes a double, and
        // anything else, including null or an empty string, is returned unchanged.
        if (!string.IsNullOrEmpty(text) && double.TryParse(text, out var value))
            return value;
        return text;
    }

    private static SeriesTable LoadSeries(bool enabled)
    {
        // Any exception, including a missing Series.dat, gives null instead of an error, so a
        // caller must check the result.
        try
        {
            return SeriesTable.Load(Path.Combine(AppState2.AppPaths.ReportSettingsPath, "Series.dat")).FilterByEnabled(enabled);
        }
        catch (Exception)
        {
            return null;
        }
    }

    //너비 기준으로 이미지 삽입
    private static void SetRowPictureShape(XLCell cell, int width, Image image)
    {
        // Compares the image width with the limit in pixels. An image at or below the limit is
        // placed at its own size, and a larger one is scaled down into a picture shape sized in
        // twips.
        if (image.Width <= width)
        {
            cell.Value = image;
            return;
        }

        var margin = C1XLBook.PixelsToTwips(4);
        // Subtracts a 4-pixel margin on each side, then derives the height from the aspect ratio.
        // For example, a 1024×740 image gets height = width × 740 / 1024.
        width = C1XLBook.PixelsToTwips(width) - margin * 2;
        var height = (int)(width * ((double)image.Height / image.Width));
        cell.Value = new XLPictureShape(image, margin, margin, width, height);
    }

    //높이 기준으로 이미지 삽입
    private static void SetColumnPictureShape(XLCell cell, int height, Image image)
    {
        // Mirrors SetRowPictureShape with height as the limit. The width is derived as height ×
        // image.Width / image.Height.
        if (image.Height <= height)
        {
            cell.Value = image;
            return;
        }

        var margin = C1XLBook.PixelsToTwips(4);
        height = C1XLBook.PixelsToTwips(height) - margin * 2;
        var width = (int)(height * ((double)image.Width / image.Height));
        cell.Value = new XLPictureShape(image, margin, margin, width, height);
    }

    internal static string FormatDate(string text)
    {
        try
        {
            // Shifts the parsed time by nine hours before formatting. Text that does not parse,
            // including null, is returned unchanged.
            var date = DateTime.Parse(text);
            return FileTimeHelper.FormatDateTimeCustom(date.AddHours(9));
        }
        catch
        {
            return text;
        }
    }

    internal class ReportRow
    {
        public ReportRow(string code, string description)
        {
            Code = code;
            Description = description;
            // New rows start selected, so every template is built unless the user unchecks it.
            Selected = true;
        }

        public bool Selected { get; set; }

        public string Description { get; }

        /// <summary>
        /// Code is internal, so data binding, which lists only public properties, shows Selected
        /// and Description in the grid but not Code.
        /// </summary>
        internal string Code { get; }
    }
}
