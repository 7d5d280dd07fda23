using System.Globalization;
using System.IO;

/// <summary>
/// Opening a project from its header file and data folder, and the names other screens use for the
/// session's parts.
/// </summary>
partial class ProjectSession
{
    private float subsampleFactor;

    /// <summary>
    /// Closes the open project, then reads the header and what the data folder (the project file's
    /// path with .tdotproj added) holds: project data, samples, segments, mount offsets, boresight
    /// lines, display and export settings and the scans. Files not yet written leave their
    /// defaults. LogUnloaded goes out once the old project is closed, LogLoaded after
    /// ProjectOpened when the samples are in.
    /// </summary>
    internal void DisplayProject(string projectFile, float factor)
    {
        Reset(false);
        AppState2.RaiseNotified(this, AppEvent.LogUnloaded, null);
        subsampleFactor = factor;
        ProjectPath = projectFile;
        FolderPath = projectFile + ".tdotproj";
        Header = ProjectHeader.Load(projectFile);
        ProjectData = ZalriZo.Data.DataProperties.Load(FolderPath);
        Index = SampleIndex.Load(FolderPath);
        Surface = NodeWalker.Create(Path.Combine(FolderPath, "GarlarelGarlarelPoserRefer.csv"), Index);
        Segments = SegmentList.LoadFromFolder(FolderPath);
        LoadMountOffsets();
        ReportLines = LoadReportLines(FolderPath);
        Statistics = DisplaySettings.Load(FolderPath);
        Catalog = ExportSettings.Load(FolderPath);

        string primaryScanPath = Path.Combine(FolderPath, "GarlarelPoserRefer.txt");
        if (File.Exists(primaryScanPath))
        {
            PrimaryScan = new TrajectoryCloud();
            PrimaryScan.Load(primaryScanPath);
            // Without saved display settings the height ramp spans the scan's heights, as the
            // import sets it.
            if (!File.Exists(Path.Combine(FolderPath, "DisplaySettings.xml")))
            {
                Statistics.HeightColorRampRangeMin = TextFormatter.RoundTo(PrimaryScan.Extent.MinZ, 2);
                Statistics.HeightColorRampRangeMax = TextFormatter.RoundTo(PrimaryScan.Extent.MaxZ, 2);
            }
        }
        LoadSecondaryScan();

        AppState2.RaiseNotified(this, AppEvent.ProjectOpened, null);
        // The log's samples are there: the timeline runs over them.
        if (Index != null && Index.Count > 0)
            AppState2.RaiseNotified(this, AppEvent.LogLoaded, null);
    }

    /// <summary>
    /// Opens the same project again, rereading everything from its folder.
    /// </summary>
    internal void Refresh()
    {
        DisplayProject(ProjectPath, subsampleFactor);
    }

    internal void Shutdown(bool argEventRaise)
    {
        Reset(argEventRaise);
    }

    /// <summary>
    /// Saves the edited header and tells the screens that show it.
    /// </summary>
    internal void RaiseHeaderChanged()
    {
        SaveHeader();
        AppState2.RaiseNotified(this, AppEvent.ProjectUpdated, null);
    }

    internal void ExportTo(string destPath)
    {
        ExportFile(destPath);
    }

    internal void Open(string filePath)
    {
        LoadSegments(filePath);
    }

    internal void SaveAs(string destPath)
    {
        SaveSegments(destPath);
    }

    /// <summary>
    /// PointOffset.dat holds X, Y and Z one per line, as SaveMountOffsets writes them; a project
    /// without the file has zero offsets.
    /// </summary>
    private void LoadMountOffsets()
    {
        string path = FolderPath + "\\PointOffset.dat";
        if (!File.Exists(path))
            return;
        string[] lines = File.ReadAllLines(path);
        MountOffsetX = double.Parse(lines[0], CultureInfo.InvariantCulture);
        MountOffsetY = double.Parse(lines[1], CultureInfo.InvariantCulture);
        MountOffsetZ = double.Parse(lines[2], CultureInfo.InvariantCulture);
    }

    internal string ProjectFile => ProjectPath;

    internal string DataFolder => FolderPath;

    internal string DataDirectory => FolderPath;

    internal EditMode Mode => State;

    internal EditMode EditMode => State;

    internal DisplaySettings Display => Statistics;

    internal DisplaySettings DisplaySettings => Statistics;

    internal DisplaySettings Settings => Statistics;

    internal ExportSettings Export => Catalog;

    internal ExportSettings Data => Catalog;

    internal ZalriZo.Data.DataProperties Project => ProjectData;

    internal ZalriZo.Data.DataProperties Current => ProjectData;

    internal ZalriZo.Data.DataProperties CurrentCase => ProjectData;

    internal ZalriZo.Data.DataProperties Dataset => ProjectData;

    internal ZalriZo.Data.DataProperties DataProperties => ProjectData;

    internal SampleIndex Samples => Index;

    internal SampleIndex PointData => Index;

    internal SampleIndex Trajectory => Index;

    internal SampleIndex LogData => Index;

    /// <summary>
    /// The view stage follows the project's stage: Data once samples and the primary scan are in.
    /// </summary>
    internal ViewMode ViewMode => (ViewMode)(int)State;

    /// <summary>
    /// The folder the tools keep their work files in (series, grid states, calibration frames):
    /// the project's data folder.
    /// </summary>
    internal string gxv => FolderPath;

    /// <summary>
    /// The scan direction of each chunk of the view's cloud (0xff: none); null while no
    /// directions are recorded, which shows every chunk.
    /// </summary>
    internal byte[] ChunkDirections { get; private set; }

    private TrajectoryCloud modelSource;
    private ScanCloud modelCloud;
    private TrajectoryCloud sharedSource;
    private ScanCloud sharedCloud;

    /// <summary>
    /// The points the main view shows: the converted scan once it is loaded, else the primary
    /// scan; null without either. Built once per loaded scan.
    /// </summary>
    internal ScanCloud ModelCloud
    {
        get
        {
            TrajectoryCloud source = SecondaryScan ?? PrimaryScan;
            if (source != modelSource)
            {
                modelSource = source;
                modelCloud = source == null ? null : ScanCloud.FromReader(source);
            }
            return modelCloud;
        }
    }

    internal ScanCloud Color => ModelCloud;

    /// <summary>
    /// The boresight angles the import read (DataProperties.Report72Boresight, three values joined
    /// by the report separator), in degrees; 0 where none was read.
    /// </summary>
    internal double ReferenceAngleX => ReferenceAngle(0);

    internal double ReferenceAngleY => ReferenceAngle(1);

    internal double ReferenceAngleZ => ReferenceAngle(2);

    private double ReferenceAngle(int index)
    {
        string text = ProjectData?.Report72Boresight;
        if (string.IsNullOrEmpty(text))
            return 0.0;
        string[] parts = text.Split(new[] { ResourceStrings.Get(38316) }, System.StringSplitOptions.None);
        return index < parts.Length && double.TryParse(parts[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : 0.0;
    }

    /// <summary>
    /// The primary scan's points, which section windows can show instead of the model.
    /// </summary>
    internal ScanCloud SharedCloud
    {
        get
        {
            if (PrimaryScan != sharedSource)
            {
                sharedSource = PrimaryScan;
                sharedCloud = sharedSource == null ? null : ScanCloud.FromReader(sharedSource);
            }
            return sharedCloud;
        }
    }
}
