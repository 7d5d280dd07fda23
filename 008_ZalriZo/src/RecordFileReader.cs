/*
 * Reads a comma-separated log, either plain text or a text entry inside a zip archive, into a
 * linked list of LogSample values. OpenFile loads the whole content into memory and returns a
 * StringReader. ReadRecords skips a fixed preamble, keeps three header lines, skips ahead to a
 * marker line and then parses each data row. ParseTimestamp turns the first two columns of a row
 * into UTC file-time ticks. HeaderLines is set as a side effect of each ReadRecords call, so it
 * reflects only the most recent file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using C1.C1Zip;
using ZalriZo.Data.Import;
using Msf.UI;
using PelbedorMessage = Msf.UI.EMessage;

internal sealed class RecordFileReader
{
    /// <summary>
    /// Holds lines five to seven of the file. A file shorter than that leaves null entries, since
    /// ReadLine returns null at the end.
    /// </summary>
    internal string[] HeaderLines { get; private set; }


    /// <summary>
    /// timestampTicks is added to every parsed time, shifting the whole series. Any unparsable
    /// field in a full-width row aborts the read with InvalidFileFormat, so no partial list is
    /// returned.
    /// </summary>
    internal LinkedList<LogSample> ReadRecords(string filePath, long timestampTicks)
    {
        LinkedList<LogSample> shots = new LinkedList<LogSample>();
        using (StringReader file = OpenFile(filePath))
        {
            // The first four lines are discarded unread; the three after them become HeaderLines,
            // and the next two are discarded as well.
            for (int i = 0; i < 4; i++)
            {
                file.ReadLine();
            }

            HeaderLines = new string[3];
            HeaderLines[0] = file.ReadLine();
            HeaderLines[1] = file.ReadLine();
            HeaderLines[2] = file.ReadLine();
            file.ReadLine();
            file.ReadLine();
            string s;
            // Scans forward to the first non-blank line containing either marker; the marker line
            // itself is consumed, not parsed. If no marker appears, this loop reaches the end and
            // an empty list is returned.
            while (file.Peek() > -1)
            {
                s = file.ReadLine();
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (s.Contains(ResourceStrings.GetString(49771)) ||
                        s.Contains(ResourceStrings.GetString(49762)))
                    {
                        break;
                    }
                }
            }

            while (file.Peek() > -1)
            {
                string str = file.ReadLine();
                if (!string.IsNullOrWhiteSpace(str))
                {
                    LogSample shot = new LogSample();
                    string[] cols = str.Split(new char[] { ',' });
                    // Rows with fewer than 31 columns are skipped silently rather than rejected,
                    // even though no column beyond index 23 is read.
                    if (cols.Length >= 31)
                    {
                        try
                        {
                            // Column 0 is the date and column 1 the time, and Y comes before X in
                            // the file. Columns 8 to 10 and 12 to 22 are ignored.
                            shot.Time = ParseTimestamp(cols[0].Trim(), cols[1].Trim()) + timestampTicks;
                            shot.Y = double.Parse(cols[2].Trim(), CultureInfo.InvariantCulture);
                            shot.X = double.Parse(cols[3].Trim(), CultureInfo.InvariantCulture);
                            shot.Z = double.Parse(cols[4].Trim(), CultureInfo.InvariantCulture);
                            shot.Pitch = double.Parse(cols[5].Trim(), CultureInfo.InvariantCulture);
                            shot.Roll = double.Parse(cols[6].Trim(), CultureInfo.InvariantCulture);
                            shot.Heading = double.Parse(cols[7].Trim(), CultureInfo.InvariantCulture);
                            shot.Intensity = float.Parse(cols[11].Trim(), CultureInfo.InvariantCulture);
                            shot.Flags = byte.Parse(cols[23].Trim(), CultureInfo.InvariantCulture);

                            shots.AddLast(shot);
                        }
                        catch
                        {
                            // Any parse exception, including a Flags value above 255 overflowing
                            // the byte, is reported as a format error.
                            throw new MException(PelbedorMessage.InvalidFileFormat);
                        }
                    }
                }
            }
        }

        return shots;
    }

    /// <summary>
    /// The caller owns the returned reader and must dispose it.
    /// </summary>
    private StringReader OpenFile(string filePath)
    {
        string extension = Path.GetExtension(filePath);
        string content;
        // The extension comparison ignores case through ToUpperInvariant. A matching file is
        // opened as a zip archive and anything else as plain text.
        if (extension != null && extension.ToUpperInvariant() == ResourceStrings.GetString(49900))
        {
            using (C1ZipFile zip = new C1ZipFile(filePath))
            {
                // The entry found by extension is read. An archive with no such entry is a format
                // error.
                C1ZipEntry entry = ZipFile.EntryByExtension(zip, ResourceStrings.GetString(38373));
                if (entry == null)
                {
                    throw new MException(PelbedorMessage.InvalidFileFormat);
                }
                using (Stream strcon = entry.OpenReader())
                {
                    using (StreamReader sr = new StreamReader(strcon, Encoding.GetEncoding(ResourceStrings.GetString(49210))))
                    {
                        content = sr.ReadToEnd();
                    }
                }
            }
        }
        else
        {
            content = File.ReadAllText(filePath, Encoding.GetEncoding(ResourceStrings.GetString(49210)));
        }

        return new StringReader(content);
    }

    private static long ParseTimestamp(string date, string time)
    {
        // The date is expected as year/month/day separated by slashes. A missing part throws
        // IndexOutOfRangeException, which ReadRecords reports as a format error.
        string[] dates = date.Split(new char[] { '/' });
        int yyyy = int.Parse(dates[0], CultureInfo.InvariantCulture);
        int mm = int.Parse(dates[1], CultureInfo.InvariantCulture);
        int dd = int.Parse(dates[2], CultureInfo.InvariantCulture);
        string[] times = time.Split(new char[] { ':' });
        int h = int.Parse(times[0], CultureInfo.InvariantCulture);
        int m = int.Parse(times[1], CultureInfo.InvariantCulture);
        double s = double.Parse(times[2], CultureInfo.InvariantCulture);

        // Seconds start at zero and are added afterwards. A time of 03:04:05.5 becomes 03:04:00
        // plus 5.5 seconds, and a value of 60 or more rolls into the next minute instead of making
        // the constructor throw.
        DateTime dt = new DateTime(
            yyyy, mm, dd,
            h, m, 0);

        // Marking the value UTC stops ToFileTimeUtc from applying a local-time shift. The result
        // counts 100-nanosecond intervals since the file-time epoch.
        dt = DateTime.SpecifyKind(dt.AddSeconds(s), DateTimeKind.Utc);
        return dt.ToFileTimeUtc();
    }
}
