using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Point3d = Msf.Geometry.Point3;
using NumericUtil = TextFormatter;

/// <summary>
/// The rest of the check-point table: each series is a check point (its name and surveyed
/// position, the sample) with the measured points around it. A point's value is its height above
/// the check point. The table is read from and saved to its own file, imported from delimited
/// text, and exported as CSV, shapefile and KML.
/// </summary>
partial class SeriesTable
{
	private partial class Series
	{
		private Point3d sample;

		/// <summary>
		/// Puts the record's value in the given column, plus shift, in place of the sample height;
		/// the texts shown keep the height read at construction.
		/// </summary>
		internal void Apply(ValueRecord record, int index, double shift)
		{
			sample.Z = record.Values[index] + shift;
		}
	}

	private partial class DataPoint
	{
		private readonly Point3d sample;

		internal DataPoint(in Point3d point, in Point3d reference)
		{
			sample = point;
			value = point.Z - reference.Z;
			sortKey = HorizontalDistance(point, reference);
			displayLabel = NumericUtil.Format(point.Y, 3);
			displayUnit = NumericUtil.Format(point.X, 3);
			displayTime = NumericUtil.Format(point.Z, 3);
			displayNote = NumericUtil.Format(value, 3);
		}
	}

	private const int FileVersion = 1;

	internal void GetSample(int row, out double x, out double y, out double z)
	{
		Point3d sample = seriesList[row].Sample;
		x = sample.X;
		y = sample.Y;
		z = sample.Z;
	}

	private static double HorizontalDistance(in Point3d a, in Point3d b)
	{
		double dx = a.X - b.X, dy = a.Y - b.Y;
		return Math.Sqrt(dx * dx + dy * dy);
	}

	private double GetDistance(Point3d a, Point3d b)
	{
		return HorizontalDistance(a, b);
	}

	/// <summary>
	/// The table saved at path, or null when there is no such file.
	/// </summary>
	internal static SeriesTable dgv(string path)
	{
		if (!File.Exists(path))
		{
			return null;
		}
		return dgw(path);
	}

	internal static SeriesTable Load(string path)
	{
		return dgw(path);
	}

	/// <summary>
	/// Reads a table written by dgy.
	/// </summary>
	internal static SeriesTable dgw(string path)
	{
		using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
		{
			if (reader.ReadInt32() != FileVersion)
			{
				throw new InvalidDataException(path);
			}
			SeriesTable table = new SeriesTable();
			table.IsModified = reader.ReadBoolean();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string name = reader.ReadString();
				bool enabled = reader.ReadBoolean();
				Point3d sample = ReadPoint(reader);
				Series series = new Series(name, in sample) { IsEnabled = enabled };
				int points = reader.ReadInt32();
				for (int j = 0; j < points; j++)
				{
					bool flagged = reader.ReadBoolean();
					Point3d point = ReadPoint(reader);
					series.Points.Add(new DataPoint(flagged, in point, in sample));
				}
				table.seriesList.Add(series);
			}
			return table;
		}
	}

	internal void dgy(string path)
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
		{
			writer.Write(FileVersion);
			writer.Write(IsModified);
			writer.Write(seriesList.Count);
			foreach (Series series in seriesList)
			{
				writer.Write(series.Name);
				writer.Write(series.IsEnabled);
				WritePoint(writer, series.Sample);
				writer.Write(series.Points.Count);
				foreach (DataPoint point in series.Points)
				{
					writer.Write(point.IsFlagged);
					WritePoint(writer, point.Sample);
				}
			}
		}
	}

	private static Point3d ReadPoint(BinaryReader reader)
	{
		double x = reader.ReadDouble();
		double y = reader.ReadDouble();
		return new Point3d(x, y, reader.ReadDouble());
	}

	private static void WritePoint(BinaryWriter writer, in Point3d point)
	{
		writer.Write(point.X);
		writer.Write(point.Y);
		writer.Write(point.Z);
	}

	/// <summary>
	/// Imports delimited text whose columns are named, in file order, by columns (the names the
	/// encoding dialog offers; other names are skipped). Rows that share a name make one series:
	/// the first gives the check point, the rest its measured points. Rows without a name and
	/// three numbers (a heading, say) are skipped. Option 1 reads the text in the dialog's second
	/// encoding, any other in UTF-8.
	/// </summary>
	internal static SeriesTable dgx(string path, string[] columns, int encodingOption)
	{
		Encoding encoding = encodingOption == 1 ? Encoding.GetEncoding(ResourceStrings.fzy(50269)) : Encoding.UTF8;
		int nameColumn = Array.IndexOf(columns, ZalriZo.Properties.Resources.glw);
		int yColumn = Array.IndexOf(columns, ResourceStrings.fzy(50217));
		int xColumn = Array.IndexOf(columns, ResourceStrings.fzy(50215));
		int zColumn = Array.IndexOf(columns, ResourceStrings.fzy(50213));
		if (nameColumn < 0 || yColumn < 0 || xColumn < 0 || zColumn < 0)
		{
			throw new ArgumentException(ZalriZo.Properties.Resources.glw);
		}
		SeriesTable table = new SeriesTable();
		Dictionary<string, Series> byName = new Dictionary<string, Series>();
		string[] separator = new string[] { ResourceStrings.fzy(38316) };
		foreach (string line in File.ReadAllLines(path, encoding))
		{
			string[] fields = line.Split(separator, StringSplitOptions.None);
			if (fields.Length < columns.Length
				|| !TryParse(fields[xColumn], out double x) || !TryParse(fields[yColumn], out double y) || !TryParse(fields[zColumn], out double z))
			{
				continue;
			}
			string name = fields[nameColumn].Trim();
			Point3d point = new Point3d(x, y, z);
			if (byName.TryGetValue(name, out Series series))
			{
				Point3d sample = series.Sample;
				series.Points.Add(new DataPoint(true, in point, in sample));
				continue;
			}
			series = new Series(name, in point) { IsEnabled = true };
			byName.Add(name, series);
			table.seriesList.Add(series);
		}
		foreach (Series series in table.seriesList)
		{
			PointSortContext context = new PointSortContext { Series = series, Owner = table };
			series.Points.Sort(context.ComparePointsBySeries);
		}
		return table;
	}

	private static bool TryParse(string text, out double value)
	{
		return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	private static string Text(double value)
	{
		return NumericUtil.Format(value, 3);
	}

	/// <summary>
	/// CSV: one line per series with its name, Y, X, Z, then count, mean, RMS, min and max of
	/// its flagged points.
	/// </summary>
	internal void dha(string path)
	{
		string separator = ResourceStrings.fzy(38316);
		StringBuilder builder = new StringBuilder();
		for (int row = 0; row < seriesList.Count; row++)
		{
			Series series = seriesList[row];
			int count = ComputeStatistics(row, out double mean, out double rms, out double min, out double max);
			builder.AppendLine(string.Join(separator, new string[]
			{
				series.Name, series.FirstValueText, series.SecondValueText, series.ValueText,
				count.ToString(CultureInfo.InvariantCulture), Text(mean), Text(rms), Text(min), Text(max)
			}));
		}
		File.WriteAllText(path, builder.ToString(), Encoding.UTF8);
	}

	/// <summary>
	/// Point shapefile: one point per check point with its mean, or (allPoints) one per flagged
	/// measured point with its value.
	/// </summary>
	internal void dhb(string path, bool allPoints)
	{
		List<Point3d[]> shapes = new List<Point3d[]>();
		List<string> names = new List<string>();
		List<double> values = new List<double>();
		for (int row = 0; row < seriesList.Count; row++)
		{
			Series series = seriesList[row];
			if (!allPoints)
			{
				ComputeStatistics(row, out double mean, out _, out _, out _);
				shapes.Add(new Point3d[] { series.Sample });
				names.Add(series.Name);
				values.Add(mean);
				continue;
			}
			foreach (DataPoint point in series.Points.Where(p => p.IsFlagged))
			{
				shapes.Add(new Point3d[] { point.Sample });
				names.Add(series.Name);
				values.Add(point.Value);
			}
		}
		ShapefileWriter.Write(path, false, shapes, names, values);
	}

	/// <summary>
	/// KML placemarks of the check points with their statistics, or (kml false) a polygon
	/// shapefile of the box around each check point's flagged points, with its mean.
	/// </summary>
	internal void dhc(string path, bool kml)
	{
		if (kml)
		{
			WriteKml(path);
			return;
		}
		List<Point3d[]> shapes = new List<Point3d[]>();
		List<string> names = new List<string>();
		List<double> values = new List<double>();
		for (int row = 0; row < seriesList.Count; row++)
		{
			List<DataPoint> flagged = seriesList[row].Points.Where(p => p.IsFlagged).ToList();
			if (flagged.Count == 0)
			{
				continue;
			}
			double x0 = flagged.Min(p => p.Sample.X), x1 = flagged.Max(p => p.Sample.X);
			double y0 = flagged.Min(p => p.Sample.Y), y1 = flagged.Max(p => p.Sample.Y);
			// Clockwise, closed: the outer ring of a shapefile polygon.
			shapes.Add(new Point3d[]
			{
				new Point3d(x0, y0, 0), new Point3d(x0, y1, 0), new Point3d(x1, y1, 0), new Point3d(x1, y0, 0), new Point3d(x0, y0, 0)
			});
			ComputeStatistics(row, out double mean, out _, out _, out _);
			names.Add(seriesList[row].Name);
			values.Add(mean);
		}
		ShapefileWriter.Write(path, true, shapes, names, values);
	}

	private void WriteKml(string path)
	{
		const string ns = "http://www.opengis.net/kml/2.2";
		XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
		using (XmlWriter writer = XmlWriter.Create(path, settings))
		{
			writer.WriteStartElement("kml", ns);
			writer.WriteStartElement("Document", ns);
			for (int row = 0; row < seriesList.Count; row++)
			{
				Series series = seriesList[row];
				int count = ComputeStatistics(row, out double mean, out double rms, out double min, out double max);
				writer.WriteStartElement("Placemark", ns);
				writer.WriteElementString("name", ns, series.Name);
				writer.WriteElementString("description", ns, string.Join(ResourceStrings.fzy(38316), new string[]
				{
					count.ToString(CultureInfo.InvariantCulture), Text(mean), Text(rms), Text(min), Text(max)
				}));
				writer.WriteStartElement("Point", ns);
				writer.WriteElementString("coordinates", ns, string.Join(",", new string[]
				{
					series.Sample.X.ToString("R", CultureInfo.InvariantCulture),
					series.Sample.Y.ToString("R", CultureInfo.InvariantCulture),
					series.Sample.Z.ToString("R", CultureInfo.InvariantCulture)
				}));
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// The points of one series in bins of width threshold: all of them (allPoints) or only the
	/// flagged ones.
	/// </summary>
	internal MultiImageModel.Histogram dhl(int row, double threshold, bool allPoints)
	{
		return new MultiImageModel.Histogram(seriesList[row].Points.Where(p => allPoints || p.IsFlagged).Select(p => p.Sample.Z).ToList(), threshold);
	}
}

/// <summary>
/// One row of values read for the table's series, by column.
/// </summary>
internal sealed class ValueRecord
{
	internal double[] Values;
}
