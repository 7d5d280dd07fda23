using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// A converted point or trajectory cloud of the data folder (an "MsfPcd" file of 004's
/// PointCloudReader), opened whole: the primary and secondary scans of ProjectSession (which first
/// named it IPanelHost, the name the panels' interface has). Each record starts with X, Y and Z as
/// doubles.
/// </summary>
internal sealed class TrajectoryCloud : PointCloudReader
{
    private BoundingBox extent = BoundingBox.Empty;

    /// <summary>
    /// Bounds of every point of the cloud, taken when it is loaded.
    /// </summary>
    internal BoundingBox Extent => extent;

    /// <summary>
    /// Writes the cloud at inputPath to outputPath with the value range of every field in its
    /// header (the converted cloud the project loads). False when the input is no cloud or the
    /// worker is cancelled.
    /// </summary>
    internal static bool ProcessFile(string inputPath, string outputPath, StepWorker worker)
    {
        using (PointCloudReader reader = new PointCloudReader())
        {
            if (!reader.Open(inputPath))
                return false;
            List<PointField> fields = reader.Fields.Select(f => new PointField(f.Name, f.DataType) { Offset = f.Offset }).ToList();
            byte[] record = new byte[reader.RecordSize];
            using (BinaryReader values = new BinaryReader(new MemoryStream(record)))
            {
                long done = 0;
                while (reader.ReadRecord(record, 0))
                {
                    foreach (PointField field in fields)
                    {
                        values.BaseStream.Position = field.Offset;
                        field.UpdateRange(field.Read(values));
                    }
                    if (++done % 4096 == 0)
                    {
                        if (worker.CancellationPending)
                            return false;
                        worker.SetProgress(50.0 * done / Math.Max(1, reader.PointCount));
                    }
                }
            }
            reader.Rewind();
            using (BinaryWriter output = new BinaryWriter(File.Create(outputPath)))
            {
                PointCloudReader.WriteHeader(output, fields);
                while (reader.ReadRecord(record, 0))
                    output.Write(record);
            }
        }
        return true;
    }

    /// <summary>
    /// The background conversion on open: the cloud at sourcePath is processed into the temporary
    /// folder and moved to targetPath only when complete, so an interrupted run leaves no target.
    /// </summary>
    internal static bool RunExport(string sourcePath, string targetPath, string tempFolder, StepWorker worker)
    {
        string temp = Path.Combine(tempFolder, Path.GetFileName(targetPath));
        if (!ProcessFile(sourcePath, temp, worker))
            return false;
        File.Delete(targetPath);
        File.Move(temp, targetPath);
        return true;
    }

    /// <summary>
    /// Opens the file and reads its bounds; a file that is no cloud throws.
    /// </summary>
    internal void Load(string path)
    {
        if (!Open(path))
            throw new InvalidDataException(path);
        extent = BoundingBox.Empty;
        byte[] buffer = new byte[RecordSize * 4096];
        Rewind();
        int count;
        while ((count = ReadRecords(buffer, 4096)) > 0)
        {
            for (int i = 0; i < count; i++)
            {
                int offset = i * RecordSize;
                extent.Include(BitConverter.ToDouble(buffer, offset), BitConverter.ToDouble(buffer, offset + 8), BitConverter.ToDouble(buffer, offset + 16));
            }
        }
        Rewind();
    }
}
