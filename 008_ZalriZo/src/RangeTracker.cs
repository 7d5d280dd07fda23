using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// The trajectory comparison a conversion step collects: one row of values per compared time,
/// written to the data folder as CSV (CV_PPK.csv, CV_SRTK.csv).
/// </summary>
internal sealed class RangeTracker
{
    private readonly List<double[]> rows = new List<double[]>();

    internal void Add(params double[] values)
    {
        rows.Add(values);
    }

    internal void Save(string path)
    {
        using (StreamWriter writer = new StreamWriter(path))
        {
            foreach (double[] row in rows)
            {
                string[] cells = new string[row.Length];
                for (int i = 0; i < row.Length; i++)
                    cells[i] = row[i].ToString(CultureInfo.InvariantCulture);
                writer.WriteLine(string.Join(",", cells));
            }
        }
    }
}
