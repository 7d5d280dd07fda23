/*
 * Builds the three shapefile parts from parallel lists: shapes[i] goes with names[i] and values[i]
 * in the .dbf row of the same index. Write first sums every record's content length, because the
 * .shp header carries the file length before any record is written. It then writes .shp and .shx
 * side by side, so each index entry gets the offset its record is given. The table is written
 * after both are closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Point3d = Msf.Geometry.Point3;

/// <summary>
/// Writes the check-point exports as an ESRI shapefile: the .shp geometry, its .shx index and a
/// .dbf table with a NAME and a VALUE field per shape. A shape is one point, or (polygon) one
/// closed ring.
/// </summary>
internal static class ShapefileWriter
{
	private const int PointType = 1;
	private const int PolygonType = 5;

	internal static void Write(string path, bool polygon, IList<Point3d[]> shapes, IList<string> names, IList<double> values)
	{
		double xmin = double.MaxValue, ymin = double.MaxValue, xmax = double.MinValue, ymax = double.MinValue;
		foreach (Point3d[] shape in shapes)
		{
			foreach (Point3d p in shape)
			{
				xmin = Math.Min(xmin, p.X);
				ymin = Math.Min(ymin, p.Y);
				xmax = Math.Max(xmax, p.X);
				ymax = Math.Max(ymax, p.Y);
			}
		}
		// With no shapes the extremes would stay at MaxValue and MinValue, so the header box is
		// written as zeros.
		if (shapes.Count == 0)
		{
			xmin = ymin = xmax = ymax = 0.0;
		}
		int type = polygon ? PolygonType : PointType;
		List<int> lengths = new List<int>();
		foreach (Point3d[] shape in shapes)
		{
			// Content bytes per record: a point is its type plus X and Y (4 + 16). A polygon is
			// type, box, part count and point count (44), one part index (4) and 16 per point, so
			// a closed five-point box takes 128.
			lengths.Add(polygon ? 44 + 4 + 16 * shape.Length : 20);
		}
		int shpBytes = 100;
		foreach (int length in lengths)
		{
			shpBytes += 8 + length;
		}
		using (BinaryWriter shp = new BinaryWriter(File.Create(Path.ChangeExtension(path, ".shp"))))
		using (BinaryWriter shx = new BinaryWriter(File.Create(Path.ChangeExtension(path, ".shx"))))
		{
			WriteHeader(shp, shpBytes, type, xmin, ymin, xmax, ymax);
			WriteHeader(shx, 100 + 8 * shapes.Count, type, xmin, ymin, xmax, ymax);
			int offset = 100;
			for (int i = 0; i < shapes.Count; i++)
			{
				// Offsets and lengths are in 16-bit words, big-endian; the first record starts
				// after the 100-byte header, at word 50.
				WriteBig(shx, offset / 2);
				WriteBig(shx, lengths[i] / 2);
				WriteBig(shp, i + 1);
				WriteBig(shp, lengths[i] / 2);
				shp.Write(type);
				Point3d[] shape = shapes[i];
				if (polygon)
				{
					double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
					foreach (Point3d p in shape)
					{
						x0 = Math.Min(x0, p.X);
						y0 = Math.Min(y0, p.Y);
						x1 = Math.Max(x1, p.X);
						y1 = Math.Max(y1, p.Y);
					}
					shp.Write(x0);
					shp.Write(y0);
					shp.Write(x1);
					shp.Write(y1);
					// One part holding every point, starting at index 0; only X and Y are written,
					// so Z is dropped.
					shp.Write(1);
					shp.Write(shape.Length);
					shp.Write(0);
				}
				foreach (Point3d p in shape)
				{
					shp.Write(p.X);
					shp.Write(p.Y);
				}
				offset += 8 + lengths[i];
			}
		}
		WriteTable(Path.ChangeExtension(path, ".dbf"), names, values);
	}

	private static void WriteHeader(BinaryWriter writer, int bytes, int type, double xmin, double ymin, double xmax, double ymax)
	{
		// The file code, five unused words and the length in words are big-endian; the version
		// 1000, the type, the XY box and the four Z and M range doubles (zero here) are
		// little-endian.
		WriteBig(writer, 9994);
		for (int i = 0; i < 5; i++)
		{
			WriteBig(writer, 0);
		}
		WriteBig(writer, bytes / 2);
		writer.Write(1000);
		writer.Write(type);
		writer.Write(xmin);
		writer.Write(ymin);
		writer.Write(xmax);
		writer.Write(ymax);
		for (int i = 0; i < 4; i++)
		{
			writer.Write(0.0);
		}
	}

	private static void WriteBig(BinaryWriter writer, int value)
	{
		writer.Write((byte)(value >> 24));
		writer.Write((byte)(value >> 16));
		writer.Write((byte)(value >> 8));
		writer.Write((byte)value);
	}

	/// <summary>
	/// dBASE III table: NAME (text, 32) and VALUE (number, 18 wide with 3 decimals).
	/// </summary>
	private static void WriteTable(string path, IList<string> names, IList<double> values)
	{
		const int nameLength = 32, valueLength = 18;
		Encoding encoding = Encoding.UTF8;
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			DateTime today = DateTime.Today;
			writer.Write((byte)3);
			writer.Write((byte)(today.Year - 1900));
			writer.Write((byte)today.Month);
			writer.Write((byte)today.Day);
			writer.Write(names.Count);
			// Header length is 32 bytes, plus 32 per field descriptor for the two fields, plus the
			// 0x0D terminator, 97 in all; each record is a deletion flag plus both field widths,
			// 51 bytes.
			writer.Write((short)(32 + 32 * 2 + 1));
			writer.Write((short)(1 + nameLength + valueLength));
			writer.Write(new byte[20]);
			WriteField(writer, "NAME", 'C', nameLength, 0);
			WriteField(writer, "VALUE", 'N', valueLength, 3);
			writer.Write((byte)0x0D);
			for (int i = 0; i < names.Count; i++)
			{
				writer.Write((byte)' ');
				// Names are padded with spaces and cut to 32 bytes; values are right-aligned in 18
				// characters with three decimals, so 1.5 becomes 13 spaces and 1.500.
				byte[] name = new byte[nameLength];
				for (int j = 0; j < nameLength; j++)
				{
					name[j] = (byte)' ';
				}
				byte[] text = encoding.GetBytes(names[i] ?? string.Empty);
				Array.Copy(text, name, Math.Min(text.Length, nameLength));
				writer.Write(name);
				writer.Write(Encoding.ASCII.GetBytes(values[i].ToString("F3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(valueLength)));
			}
			writer.Write((byte)0x1A);
		}
	}

	private static void WriteField(BinaryWriter writer, string name, char type, int length, int decimals)
	{
		byte[] field = new byte[11];
		Encoding.ASCII.GetBytes(name).CopyTo(field, 0);
		writer.Write(field);
		writer.Write((byte)type);
		writer.Write(new byte[4]);
		writer.Write((byte)length);
		writer.Write((byte)decimals);
		writer.Write(new byte[14]);
	}
}
