/*
 * Runs an import as a sequence of worker steps. It loads trajectory samples, prepares an ini file,
 * reads boresight values and exports points. StepRunner then converts and processes those points,
 * and finally trajectory and time files are written. Every output path is BaseName plus a suffix.
 * Properties, DataSource and Files must be set before DoWork runs; Files needs at least four
 * entries, which serve as step labels. If any step returns false or throws, every output file is
 * deleted; the temporary file is deleted in every case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ZalriZo.Data;
using ZalriZo.Data.Import;
using C1.C1Zip;
using Msf.UI;
using NumberFormatter = TextFormatter;

internal partial class ImportWorker
{
    private partial class ImportState
    {
        private readonly AngleMath clock;

        private long ticks;

        internal AngleMath Clock => clock;

        internal long Ticks
        {
            get { return ticks; }
            private set { ticks = value; }
        }

        internal BlockStats PointList => pointList;
    }

    private const int BatchSize = 500;

    private long lastTicks;

    /// <summary>
    /// A forward-only cursor shared by FindSamples calls. Each search starts where the previous one
    /// stopped.
    /// </summary>
    private LinkedListNode<LogSample> currentNode;

    private string baseName;

    private ExportInfo dataSource;

    private DataProperties properties;

    private string[] files;

    private SampleIndex points;

    internal string BaseName
    {
        get { return baseName; }
        set { baseName = value; }
    }

    internal ExportInfo DataSource
    {
        private get { return dataSource; }
        set { dataSource = value; }
    }

    internal DataProperties Properties
    {
        get { return properties; }
        set { properties = value; }
    }

    internal string[] Files
    {
        private get { return files; }
        set { files = value; }
    }

    internal SampleIndex Points
    {
        get { return points; }
        private set { points = value; }
    }

    internal RangeTracker FirstMatrix
    {
        get { return firstMatrix; }
        private set { firstMatrix = value; }
    }

    internal RangeTracker SecondMatrix
    {
        get { return secondMatrix; }
        private set { secondMatrix = value; }
    }

    internal void DoWork(object sender, DoWorkEventArgs e)
    {
        // Starts as false so that the finally block treats an exception or an early return as
        // failure.
        e.Result = false;
        worker = sender as StepWorker;
        string pointsPath = string.Concat(BaseName, ResourceStrings.Get(49269));
        string resultPath = string.Concat(BaseName, ResourceStrings.Get(49267));
        string tempPath = string.Concat(BaseName, ResourceStrings.Get(50281));
        string indexPath = string.Concat(BaseName, ResourceStrings.Get(36133));
        string iniPath = string.Concat(BaseName, ResourceStrings.Get(49265));
        string trajectoryPath = string.Concat(BaseName, ResourceStrings.Get(49231));
        string timePath = string.Concat(BaseName, ResourceStrings.Get(49229));
        WorldFileWriter writer = new WorldFileWriter();
        try
        {
            LoadTrajectory();
            CopyIniFile(iniPath);
            ReadBoresight();
            if (!ExportPoints(pointsPath, writer))
            {
                return;
            }
            StepRunner runner = new StepRunner(worker);
            worker.SetStep(Files[2]);
            // Points.First is read here, which relies on LoadTrajectory having produced at least
            // two points.
            if (!runner.Convert(pointsPath, tempPath, indexPath, Points.First.Value.Time, Properties.PointCount, Files[1]))
            {
                return;
            }
            worker.SetStep(Files[3]);
            if (!runner.Run(tempPath, resultPath))
            {
                return;
            }
            // The runner's matrices are taken only after Run has succeeded.
            FirstMatrix = runner.FirstMatrix;
            SecondMatrix = runner.SecondMatrix;
            worker.SetStep(Files[1]);
            writer.WriteTrajectory(trajectoryPath, Properties.InsFilePath, Properties.Epsg);
            writer.WriteTimeInfo(timePath, Points.First.Value.Time);
            e.Result = true;
        }
        finally
        {
            GC.Collect();
            // File.Delete does not throw for a missing file, so cleanup also works when a step
            // never created its file.
            File.Delete(tempPath);
            if (!(bool)e.Result)
            {
                File.Delete(indexPath);
                File.Delete(pointsPath);
                File.Delete(resultPath);
                File.Delete(iniPath);
                File.Delete(trajectoryPath);
                File.Delete(timePath);
            }
        }
    }

    private void LoadTrajectory()
    {
        worker.SetStep(Files[0]);
        RecordFileReader reader;
        LinkedList<LogSample> linkedList;
        // Samples come from the file at InsPpFilePath when it exists, and its header lines are
        // kept as statistics. Otherwise samples come from DataSource and the statistics are set to
        // null.
        if (string.IsNullOrEmpty(Properties.InsPpFilePath) || !File.Exists(Properties.InsPpFilePath))
        {
            linkedList = DataSource.ReadSamples(Properties.TimeOffset);
            Properties.InsPpStatistics = null;
        }
        else
        {
            reader = new RecordFileReader();
            linkedList = reader.ReadRecords(Properties.InsPpFilePath, Properties.TimeOffset);
            Properties.InsPpStatistics = reader.HeaderLines;
        }
        Points = SampleIndex.Create(linkedList, Properties.Epsg, Properties.OffsetZ);
        // At least two points are required; DoWork later reads Points.First.
        if (Points.Count < 2)
        {
            throw new MException(3);
        }

        worker.SetProgress(100.0);
    }

    private void CopyIniFile(string path)
    {
        // There are three outcomes. For an archive (extension compared in upper case), the first
        // entry ending with the ini extension is extracted to path; nothing is written if no entry
        // matches. Any other file is copied over path. With no source file, an empty file is
        // created at path.
        if (!string.IsNullOrEmpty(Properties.IniFilePath) && File.Exists(Properties.IniFilePath))
        {
            if (Path.GetExtension(Properties.IniFilePath).ToUpperInvariant() == ResourceStrings.Get(49900))
            {
                using (C1ZipFile c1ZipFile = new C1ZipFile(Properties.IniFilePath))
                {
                    C1ZipEntry c1ZipEntry = c1ZipFile.EntryByExtension(ResourceStrings.Get(38369));
                    if (c1ZipEntry == null)
                    {
                        return;
                    }

                    c1ZipEntry.Extract(path);
                }
            }
            else
            {
                File.Copy(Properties.IniFilePath, path, true);
            }
        }
        else
        {
            File.CreateText(path).Dispose();
        }
    }

    private void ReadBoresight()
    {
        // Reports are looked for in a subfolder beside the INS file. If the folder is missing or
        // holds no matching file, Report72Boresight is left unchanged.
        string folder = Path.Combine(Path.GetDirectoryName(Properties.InsFilePath), ResourceStrings.Get(49897));
        if (!Directory.Exists(folder))
        {
            return;
        }

        string[] reportFiles = Directory.GetFiles(folder, ResourceStrings.Get(49893));
        if (reportFiles.Length == 0)
        {
            return;
        }

        // Only the last name in sorted order is read.
        Array.Sort(reportFiles);
        double[] values = new double[6];
        using (StreamReader streamReader = new StreamReader(reportFiles[reportFiles.Length - 1]))
        {
            string line;
            // Every key is tested on every line, so a later line with the same key overwrites the
            // earlier value. Keys that are never found stay 0.
            while ((line = streamReader.ReadLine()) != null)
            {
                ParseValue(line, ResourceStrings.Get(49919), ref values[0]);
                ParseValue(line, ResourceStrings.Get(49868), ref values[1]);
                ParseValue(line, ResourceStrings.Get(49887), ref values[1]);
                ParseValue(line, ResourceStrings.Get(49838), ref values[2]);
                ParseValue(line, ResourceStrings.Get(49824), ref values[3]);
                ParseValue(line, ResourceStrings.Get(49804), ref values[4]);
                ParseValue(line, ResourceStrings.Get(49818), ref values[5]);
            }
        }

        // The result is three sums formatted with 3 passed to NumberFormatter.Format and joined by
        // a separator: values[1]+values[4], then values[2]+values[5], then values[0]+values[3].
        Properties.Report72Boresight = NumberFormatter.Format(values[1] + values[4], 3) + ResourceStrings.Get(38316) + NumberFormatter.Format(values[2] + values[5], 3) + ResourceStrings.Get(38316) + NumberFormatter.Format(values[0] + values[3], 3);
    }

    /// <summary>
    /// Moves currentNode forward to the first sample whose Time is at least time. It returns that
    /// sample as next and the sample before it as previous. It returns false, with both outputs
    /// null, when the cursor is null or the list ends first. Example: with times 10, 20 and 30, a
    /// search for 25 gives 20 and 30. A later search for 15 returns the same pair, because the
    /// cursor never moves back.
    /// </summary>
    private bool FindSamples(long time, out LogSample previous, out LogSample next)
    {
        previous = null;
        next = null;
        LinkedListNode<LogSample> linkedListNode = currentNode;
        if (linkedListNode == null)
        {
            return false;
        }

        while (currentNode.Value.Time < time)
        {
            currentNode = currentNode.Next;
            if (currentNode == null)
            {
                return false;
            }
        }

        previous = currentNode.Previous.Value;
        next = currentNode.Value;
        return true;
    }

    /// <summary>
    /// Finds key anywhere in line, ignoring case, and parses the trimmed rest with double.TryParse
    /// in the current culture. A failed parse sets value to 0; a missing key leaves value
    /// unchanged.
    /// </summary>
    internal static void ParseValue(string line, string key, ref double value)
    {
        int index = line.IndexOf(key, StringComparison.OrdinalIgnoreCase);
        if (index >= 0)
        {
            double.TryParse(line.Substring(index + key.Length).Trim(), out value);
        }
    }
}
