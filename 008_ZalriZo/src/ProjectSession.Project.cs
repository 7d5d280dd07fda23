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
    /// path with .tdotproj added) holds: project data, segments, mount offsets, boresight lines,
    /// display and export settings and the scans. Files not yet written leave their defaults.
    /// </summary>
    internal void DisplayProject(string projectFile, float factor)
    {
        Reset(false);
        subsampleFactor = factor;
        ProjectPath = projectFile;
        FolderPath = projectFile + ".tdotproj";
        Header = ProjectHeader.Load(projectFile);
        ProjectData = ZalriZo.Data.DataProperties.Load(FolderPath);
        Segments = SegmentList.LoadFromFolder(FolderPath);
        LoadMountOffsets();
        ReportLines = LoadReportLines(FolderPath);
        Statistics = DisplaySettings.Load(FolderPath);
        Catalog = ExportSettings.Load(FolderPath);

        string primaryScanPath = Path.Combine(FolderPath, "GarlarelPoserRefer.txt");
        if (File.Exists(primaryScanPath))
        {
            PrimaryScan = new IPanelHost();
            PrimaryScan.Load(primaryScanPath);
        }
        LoadSecondaryScan();

        AppState2.RaiseNotified(this, AppEvent.ProjectOpened, null);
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
}
