using System.Collections.Generic;

/// <summary>
/// An INS/GNSS log as the import reads it (SheetLoader, ParameterFileLoader). The loader collects
/// the logged samples while it reads the file; ReadSamples hands them out in time order, each time
/// shifted by the given ticks.
/// </summary>
internal abstract class ExportInfo
{
    /// <summary>
    /// The samples as logged, in file order.
    /// </summary>
    protected readonly List<LogSample> samples = new List<LogSample>();

    /// <summary>
    /// What the last load read from the log: its name, bounds, time span and parameters.
    /// </summary>
    internal abstract SheetMetadata Data { get; }

    internal LinkedList<LogSample> ReadSamples(long timeOffset)
    {
        LinkedList<LogSample> list = new LinkedList<LogSample>();
        foreach (LogSample s in samples)
        {
            list.AddLast(new LogSample
            {
                Time = s.Time + timeOffset,
                X = s.X,
                Y = s.Y,
                Z = s.Z,
                Roll = s.Roll,
                Pitch = s.Pitch,
                Heading = s.Heading,
                Kind = s.Kind,
                Intensity = s.Intensity,
                Range = s.Range,
                Flags = s.Flags,
            });
        }
        return list;
    }
}
