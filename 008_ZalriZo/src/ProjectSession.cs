/*
 * Holds the open project's state and keeps its folder on disk in step with it. That state covers
 * paths, header, imported data, two trajectory clouds, a status map, mount offsets, report lines
 * and settings. The constructor subscribes to AppState2 notifications. Core_EventPublished then
 * writes the matching part to FolderPath when settings, offsets or segments change, rebuilds the
 * session from an ImportWorker when an import completes, and loads the secondary scan when it is
 * created. State derives how far loading has got from which members are set. ApplyImport calls
 * Reset first and then restores the paths and header that Reset clears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NumberFormat = TextFormatter;

partial class ProjectSession
{
    private string _dataRootPath;
    private string _dataFolder;
    private ProjectHeader _dataFolderProperties;

    private ZalriZo.Data.DataProperties _dataProperties;
    private SampleIndex _pointCloudManager;
    private NodeWalker _offset_filter;
    private SegmentList _ppk;
    private TrajectoryCloud _trajectory;
    private TrajectoryCloud _k_po;
    private Dictionary<long, byte> _weightData;
    private RangeTracker _priorSearch;
    private RangeTracker _kPoSearch;
    private double _offsetX;
    private double _offsetY;
    private double _offsetZ;
    private List<string> _points;
    private DisplaySettings _parseOption;
    private ExportSettings _msfOption;
    /// <summary>
    /// After construction, every AppState2 notification reaches Core_EventPublished. That handler
    /// dereferences Statistics, Catalog and Segments, so the change events assume a project is
    /// loaded.
    /// </summary>
    internal ProjectSession()
    {
        AppState2.Notified += Core_EventPublished;
    }
    internal string ProjectPath
    {
        get { return _dataRootPath; }
        private set { _dataRootPath = value; }
    }

    internal string FolderPath
    {
        get { return _dataFolder; }
        private set { _dataFolder = value; }
    }

    internal ProjectHeader Header
    {
        get { return _dataFolderProperties; }
        private set { _dataFolderProperties = value; }
    }

    internal ZalriZo.Data.DataProperties ProjectData
    {
        get { return _dataProperties; }
        private set { _dataProperties = value; }
    }

    internal SampleIndex Index
    {
        get { return _pointCloudManager; }
        private set { _pointCloudManager = value; }
    }

    internal NodeWalker Surface
    {
        get { return _offset_filter; }
        private set { _offset_filter = value; }
    }

    internal SegmentList Segments
    {
        get
        {
            return _ppk;
        }
        private set
        {
            _ppk = value;
        }
    }

    internal TrajectoryCloud PrimaryScan
    {
        get { return _trajectory; }
        private set { _trajectory = value; }
    }

    internal TrajectoryCloud SecondaryScan
    {
        get { return _k_po; }
        private set { _k_po = value; }
    }

    internal Dictionary<long, byte> StatusMap
    {
        get { return _weightData; }
        private set { _weightData = value; }
    }

    internal RangeTracker PositionFile
    {
        get { return _priorSearch; }
        private set { _priorSearch = value; }
    }

    internal RangeTracker PostProcessFile
    {
        get { return _kPoSearch; }
        private set { _kPoSearch = value; }
    }

    internal double MountOffsetX
    {
        get { return _offsetX; }
        set { _offsetX = value; }
    }

    internal double MountOffsetY
    {
        get { return _offsetY; }
        set { _offsetY = value; }
    }

    internal double MountOffsetZ
    {
        get { return _offsetZ; }
        set { _offsetZ = value; }
    }

    internal List<string> ReportLines
    {
        get { return _points; }
        set { _points = value; }
    }

    internal DisplaySettings Statistics
    {
        get { return _parseOption; }
        private set { _parseOption = value; }
    }

    internal ExportSettings Catalog
    {
        get { return _msfOption; }
        private set { _msfOption = value; }
    }

    /// <summary>
    /// Checked in order: an empty ProjectPath gives None, then a missing or empty Index or a
    /// missing PrimaryScan gives Incomplete, then a missing SecondaryScan gives Partial. Right
    /// after ApplyImport, SecondaryScan is null, so State is Partial until SecondaryScanCreated
    /// loads it.
    /// </summary>
    internal EditMode State
    {
        get
        {
            if (string.IsNullOrEmpty(ProjectPath))
                return EditMode.None;

            if (Index == null || Index.Count == 0 || PrimaryScan == null)
                return EditMode.Incomplete;

            if (SecondaryScan == null)
                return EditMode.Partial;

            return EditMode.Complete;
        }
    }

    /// <summary>
    /// Returns without raising any event when State is None. Otherwise both trajectory clouds are
    /// disposed before their references are dropped and the offsets return to zero. The event
    /// raised is ApplicationClosing when argEventRaise is true and ProjectClosed otherwise.
    /// </summary>
    internal void Reset(bool argEventRaise)
    {
        EditMode checkDataFile = State;
        if (checkDataFile == EditMode.None)
        {
            return;
        }

        ProjectPath = null;
        FolderPath = null;
        Header = null;
        ProjectData = null;
        Index = null;
        Surface = null;
        Segments = null;
        PrimaryScan?.Dispose();
        PrimaryScan = null;
        SecondaryScan?.Dispose();
        SecondaryScan = null;
        StatusMap = null;
        PositionFile = null;
        PostProcessFile = null;
        MountOffsetX = 0;
        MountOffsetY = 0;
        MountOffsetZ = 0;
        ReportLines = null;
        Statistics = null;
        Catalog = null;

        AppState2.RaiseNotified(this, argEventRaise ? AppEvent.ApplicationClosing : AppEvent.ProjectClosed, null);
    }

    internal void SaveHeader()
    {
        // The header goes to the file at ProjectPath itself. The other project files live under
        // FolderPath.
        Header.Save(ProjectPath);
    }

    internal void SaveReport()
    {
        // File.WriteAllLines throws if ReportLines is null. The import path sets ReportLines to an
        // empty list first.
        File.WriteAllLines(FolderPath + "\\Boresights.txt", ReportLines);
    }

    internal void ExportFile(string argDestBacksightPath)
    {
        // File.Copy without overwrite refuses an existing target, so the destination is deleted
        // first. File.Delete does nothing when the file is missing.
        File.Delete(argDestBacksightPath);
        File.Copy(Path.Combine(FolderPath, "PointOffset.txt"), argDestBacksightPath);
    }

    internal void LoadSegments(string filePath)
    {
        Segments = SegmentList.LoadFromFile(filePath);
    }

    internal void SaveSegments(string destPath)
    {
        Segments.SaveToFile(destPath);
    }

    internal void OpenReportFile()
    {
        System.Diagnostics.Process.Start(FolderPath + "\\PointOffset.txt");
    }

    /// <summary>
    /// Returns an empty list rather than null when Boresights.txt is absent, so callers can add to
    /// it directly.
    /// </summary>
    private static List<string> LoadReportLines(string dataRootPath)
    {
        string boresightPath = dataRootPath + "\\Boresights.txt";
        if (File.Exists(boresightPath))
        {
            return new List<string>(File.ReadAllLines(boresightPath));
        }
        else
        {
            return new List<string>();
        }
    }

    private void Core_EventPublished(object sender, ValueChangedEventArgs e)
    {
        // Events not listed are ignored. Adding or removing a segment rewrites the whole segment
        // file. ImportCompleted expects e.Value to be the ImportWorker that produced the data.
        switch (e.Source)
        {
            case AppEvent.DisplaySettingsChanged:
                Statistics.Save(FolderPath);
                break;
            case AppEvent.ExportSettingsChanged:
                Catalog.Save(FolderPath);
                break;
            case AppEvent.MountOffsetChanged:
                SaveMountOffsets();
                break;
            case AppEvent.SegmentAdded:
            case AppEvent.SegmentRemoved:
                Segments.SaveToFolder(FolderPath);
                break;
            case AppEvent.ImportCompleted:
                ApplyImport(e.Value as ImportWorker);
                break;
            case AppEvent.SecondaryScanCreated:
                LoadSecondaryScan();
                break;
        }
    }

    /// <summary>
    /// A new SecondaryScan is created, and the status map reloaded with it, only when
    /// Trajectory.msf exists. Otherwise both keep their current values.
    /// </summary>
    private void LoadSecondaryScan()
    {
        string trjFilePath = Path.Combine(FolderPath, "Trajectory.msf");
        if (File.Exists(trjFilePath))
        {
            SecondaryScan = new TrajectoryCloud();
            SecondaryScan.Load(trjFilePath);
            LoadStatusMap();
        }
    }

    private void SaveMountOffsets()
    {
        // Each offset is formatted by ToFixedString with 4 as the digit argument. The three values
        // are written one per line, X then Y then Z, to PointOffset.dat.
        string offsetX = NumberFormat.ToFixedString(MountOffsetX, 4);
        string offsetY = NumberFormat.ToFixedString(MountOffsetY, 4);
        string offsetZ = NumberFormat.ToFixedString(MountOffsetZ, 4);
        string[] lines = new string[] { offsetX, offsetY, offsetZ };

        File.WriteAllLines(FolderPath + "\\PointOffset.dat", lines);
    }

    /// <summary>
    /// StatusMap stays null when TSrtkReflectionPoints.txt is missing. Otherwise it maps time to a
    /// status byte from lines of exactly two single-space-separated numbers. For example, "5000 3"
    /// stores 5000→3, but "5000  3" splits into three parts and is skipped, as is a status above
    /// 255. A repeated time keeps the last status read.
    /// </summary>
    private void LoadStatusMap()
    {
        StatusMap = null;
        string srtkReflectionPointsFile = FolderPath + "\\TSrtkReflectionPoints.txt";
        Dictionary<long, byte> weightData = new Dictionary<long, byte>();
        if (File.Exists(srtkReflectionPointsFile))
        {
            string[] lines = File.ReadAllLines(srtkReflectionPointsFile);
            string[] numArray = lines;
            for (int weightCount = 0; weightCount < numArray.Length; ++weightCount)
            {
                string[] row = numArray[weightCount].Split(' ');
                if (row.Length == 2 && long.TryParse(row[0], out long time) && byte.TryParse(row[1], out byte status))
                {
                    weightData[time] = status;
                }
            }
            StatusMap = weightData;
        }
    }

    /// <summary>
    /// Reset clears the paths and header, so they are kept in locals and put back, leaving the same
    /// folder in use. Everything else comes from the worker or fresh defaults.
    /// </summary>
    private void ApplyImport(ImportWorker argProcess)
    {
        string preDataRootPath = ProjectPath;
        string preDataFolderPath = FolderPath;
        ProjectHeader preDataFolderProperties = Header;

        Reset(false);
        ProjectPath = preDataRootPath;
        FolderPath = preDataFolderPath;
        Header = preDataFolderProperties;
        ProjectData = argProcess.Properties;
        Index = argProcess.Points;
        Segments = new SegmentList();
        PositionFile = argProcess.FirstMatrix;
        PostProcessFile = argProcess.SecondMatrix;
        ReportLines = new List<string>();
        Statistics = DisplaySettings.CreateDefault();
        Catalog = new ExportSettings();

        // All new state is written to FolderPath before the worker's files are moved in.
        ProjectData.Save(FolderPath);
        Index.Save(FolderPath);

        PositionFile.Save(Path.Combine(FolderPath, "CV_PPK.csv"));
        PostProcessFile.Save(Path.Combine(FolderPath, "CV_SRTK.csv"));

        SaveMountOffsets();
        SaveReport();
        Segments.SaveToFolder(FolderPath);
        Statistics.Save(FolderPath);
        Catalog.Save(FolderPath);

        string ppkTrajFilePath = Path.Combine(FolderPath, "Trajectory.txt");
        string srtkTrajFilePath = Path.Combine(FolderPath, "GarlarelPoserRefer.txt");
        string srtkNmeFilePath = Path.Combine(FolderPath, "GarlarelPoserRefer.nme");
        string secondaryScanFilePath = Path.Combine(FolderPath, "Trajectory.msf");
        string propertiesFilePath = Path.Combine(FolderPath, "DataProperties.dat");
        string pointOffsetFilePath = Path.Combine(FolderPath, "PointOffset.txt");
        string referCsvFilePath = Path.Combine(FolderPath, "GarlarelGarlarelPoserRefer.csv");

        // File.Move fails when the destination exists, so each target is deleted first. Deleting
        // Trajectory.msf drops any older secondary scan file. The DataProperties.dat just written
        // by ProjectData.Save is replaced by the worker's copy.
        File.Delete(ppkTrajFilePath);
        File.Delete(srtkTrajFilePath);
        File.Delete(srtkNmeFilePath);
        File.Delete(secondaryScanFilePath);
        File.Delete(propertiesFilePath);
        File.Delete(pointOffsetFilePath);
        File.Delete(referCsvFilePath);

        File.Move(argProcess.BaseName + "_Trajectory.msf", ppkTrajFilePath);
        File.Move(argProcess.BaseName + "_SrtkTrajectory.msf", srtkTrajFilePath);
        File.Move(argProcess.BaseName + "_SrtkReflecPos.nme", srtkNmeFilePath);
        File.Move(argProcess.BaseName + "_DataProperties.dat", propertiesFilePath);
        File.Move(argProcess.BaseName + "_Boresights.txt", pointOffsetFilePath);
        File.Move(argProcess.BaseName + "_GarlarelGarlarelPoserReferNme.csv", referCsvFilePath);

        // PrimaryScan reads the moved SRTK trajectory, stored as GarlarelPoserRefer.txt, after
        // every move has finished.
        PrimaryScan = new TrajectoryCloud();
        PrimaryScan.Load(srtkTrajFilePath);
        File.Delete(Path.Combine(FolderPath, "InsPp.nme"));

        // Surface is built from the moved reference CSV and needs Index to be set already.
        Surface = NodeWalker.Create(referCsvFilePath, Index);

        // The height colour ramp comes from PrimaryScan's Z extent rounded to two places, so it
        // must follow PrimaryScan.Load. Settings are saved again because the defaults were written
        // above.
        Statistics.HeightColorRampRangeMin = NumberFormat.RoundTo(PrimaryScan.Extent.MinZ, 2);
        Statistics.HeightColorRampRangeMax = NumberFormat.RoundTo(PrimaryScan.Extent.MaxZ, 2);
        Statistics.Save(FolderPath);

        // ProjectOpened and then ProjectUpdated are raised only after every file is in place.
        AppState2.RaiseNotified(this, AppEvent.ProjectOpened, null);
        AppState2.RaiseNotified(this, AppEvent.ProjectUpdated, null);
    }
}
