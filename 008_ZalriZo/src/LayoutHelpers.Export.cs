using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// The export of one output file: the project's point file (the import's X, Y, Z, intensity,
/// time, scan angle, echo and scan-file number per record, and a mirror number where the file holds
/// one) is filtered for the output and written as a LAS 1.2 file of point format 1.
/// </summary>
internal partial class LayoutHelpers
{
	private Dictionary<long, byte> statusMap;

	private long[] statusTimes;

	/// <summary>
	/// Writes the points of output index (the scan file, the whole log or the time range, by the
	/// scope) to outputPath. CheckSum then holds the number of points written, 0 when none passed
	/// the filters. False when the point file cannot be read or the worker was cancelled.
	/// </summary>
	internal bool Export(string templatePath, string outputPath, int index, StepWorker progress)
	{
		isRunning = true;
		CheckSum = 0u;
		Array.Clear(counters, 0, counters.Length);
		try
		{
			using (PointCloudReader reader = new PointCloudReader())
			{
				if (!File.Exists(templatePath) || !reader.Open(templatePath))
				{
					return false;
				}
				LayoutMetrics metrics = LayoutMetrics.Create(CompanyName, ProductName, Version);
				double heightOffset = AppState2.Locale.Export.ExportHeightOffset;
				PointField mirrorField = reader.Fields.FirstOrDefault(f => f.Name == "Mirror");
				// The least GNSS quality compares with the session's status at the point's time.
				statusMap = channel == 0 ? null : AppState2.Locale.StatusMap;
				statusTimes = statusMap?.Keys.OrderBy(t => t).ToArray();
				using (BinaryWriter writer = new BinaryWriter(File.Create(outputPath)))
				{
					// The header is written again at the end, when the counts and bounds are known.
					WriteHeader(writer, in metrics);
					byte[] buffer = new byte[reader.RecordSize * SampleLimit];
					long done = 0;
					int count;
					reader.Rewind();
					while ((count = reader.ReadRecords(buffer, SampleLimit)) > 0)
					{
						for (int i = 0; i < count; i++)
						{
							int offset = i * reader.RecordSize;
							double z = BitConverter.ToDouble(buffer, offset + 16) + heightOffset;
							float intensity = BitConverter.ToSingle(buffer, offset + 24);
							long time = BitConverter.ToInt64(buffer, offset + 28);
							double angle = BitConverter.ToDouble(buffer, offset + 36);
							byte echo = buffer[offset + 44];
							byte scn = buffer[offset + 45];
							byte mirror = mirrorField == null ? (byte)0 : buffer[offset + mirrorField.Offset];
							if (!IsExported(index, time, angle, intensity, echo, mirror, scn))
							{
								continue;
							}
							double x = BitConverter.ToDouble(buffer, offset);
							double y = BitConverter.ToDouble(buffer, offset + 8);
							metrics.Include(x, y, z, checksum == 0u);
							WritePoint(writer, in metrics, x, y, z, intensity, time, angle, echo, scn);
							if (echo >= 1 && echo <= counters.Length)
							{
								counters[echo - 1]++;
							}
							checksum++;
						}
						done += count;
						progress?.SetProgress(100.0 * done / Math.Max(1, reader.PointCount));
						if (progress != null && progress.CancellationPending)
						{
							return false;
						}
					}
					metrics.SetCounts(checksum, counters);
					writer.Seek(0, SeekOrigin.Begin);
					WriteHeader(writer, in metrics);
				}
			}
			return true;
		}
		finally
		{
			isRunning = false;
		}
	}

	/// <summary>
	/// The output's part (its scan file, or for the per-range scope its time range), then the
	/// filters: enabled segments unless filtering is off, the field-of-view band, the reflectivity
	/// range, the least GNSS quality (channel, 0: off), the view's mirror choices when flagB is set
	/// and its echo choices when flagA is set.
	/// </summary>
	private bool IsExported(int index, long time, double angle, float intensity, byte echo, byte mirror, byte scn)
	{
		if (scanOptions == ExportScope.PerScnFile && scn != index + 1)
		{
			return false;
		}
		if (scanOptions == ExportScope.PerTimeRange && (!HasEntryIn(time) || FindIndex(time) != index))
		{
			return false;
		}
		if (!HasEntryIn(time) || angle < minLatitude || angle > maxLatitude || intensity < scale || intensity > interval)
		{
			return false;
		}
		if (statusTimes != null && StatusAt(time) < channel)
		{
			return false;
		}
		if (flagB && mirror >= 1 && mirror <= flagsHigh.Length && !flagsHigh[mirror - 1])
		{
			return false;
		}
		return !flagA || echo < 1 || echo > flagsLow.Length || flagsLow[echo - 1];
	}

	/// <summary>
	/// The status of the last sample at or before time; a time before every sample has none to
	/// fall short of.
	/// </summary>
	private byte StatusAt(long time)
	{
		int i = Array.BinarySearch(statusTimes, time);
		if (i < 0)
		{
			i = ~i - 1;
		}
		return i < 0 ? byte.MaxValue : statusMap[statusTimes[i]];
	}

	/// <summary>
	/// One point of format 1 (28 bytes): coordinates in header units, intensity, return number,
	/// classification, scan angle in whole degrees, scan file as source id, and GPS time as
	/// seconds from the log start.
	/// </summary>
	private void WritePoint(BinaryWriter writer, in LayoutMetrics metrics, double x, double y, double z, float intensity, long time, double angle, byte echo, byte scn)
	{
		writer.Write(metrics.ToUnits(x, 0));
		writer.Write(metrics.ToUnits(y, 1));
		writer.Write(metrics.ToUnits(z, 2));
		writer.Write((ushort)Math.Max(0.0, Math.Min(ushort.MaxValue, Math.Round(intensity))));
		writer.Write((byte)(echo & 0x07));
		writer.Write((byte)0);
		writer.Write((sbyte)Math.Max(-90.0, Math.Min(90.0, Math.Round(angle * 180.0 / Math.PI + 90.0))));
		writer.Write((byte)0);
		writer.Write((ushort)scn);
		writer.Write((time - startTime) / (double)TimeSpan.TicksPerMillisecond / MillisecondsPerSecond);
	}

	private partial struct LayoutMetrics
	{
		internal static LayoutMetrics Create(string company, string product, int version)
		{
			DateTime today = DateTime.Today;
			LayoutMetrics metrics = new LayoutMetrics
			{
				signature = Encoding.ASCII.GetBytes("LASF"),
				projectId = new byte[16],
				versionMajor = 1,
				versionMinor = (byte)version,
				systemIdentifier = Text(company, 32),
				generatingSoftware = Text(product, 32),
				creationDay = (ushort)today.DayOfYear,
				creationYear = (ushort)today.Year,
				pointFormat = 1,
				pointLength = 28,
				pointsByReturn = new uint[5],
				scaleX = 0.001,
				scaleY = 0.001,
				scaleZ = 0.001,
				columnWidth = size - sizeof(int),
			};
			metrics.headerSize = (ushort)metrics.columnWidth;
			// WriteHeader follows the header with two zero bytes, so the points start after them.
			metrics.pointDataOffset = (uint)metrics.columnWidth + 2u;
			return metrics;
		}

		private static byte[] Text(string text, int length)
		{
			byte[] bytes = new byte[length];
			Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, length), bytes, 0);
			return bytes;
		}

		/// <summary>
		/// Grows the bounds by a point; the first point also fixes the offsets, so the stored
		/// integers stay small.
		/// </summary>
		internal void Include(double x, double y, double z, bool first)
		{
			if (first)
			{
				offsetX = Math.Floor(x);
				offsetY = Math.Floor(y);
				offsetZ = Math.Floor(z);
				minX = maxX = x;
				minY = maxY = y;
				minZ = maxZ = z;
				return;
			}
			minX = Math.Min(minX, x);
			maxX = Math.Max(maxX, x);
			minY = Math.Min(minY, y);
			maxY = Math.Max(maxY, y);
			minZ = Math.Min(minZ, z);
			maxZ = Math.Max(maxZ, z);
		}

		internal int ToUnits(double value, int axis)
		{
			double origin = axis == 0 ? offsetX : axis == 1 ? offsetY : offsetZ;
			double unit = axis == 0 ? scaleX : axis == 1 ? scaleY : scaleZ;
			return (int)Math.Round((value - origin) / unit);
		}

		internal void SetCounts(uint count, uint[] byEcho)
		{
			pointCount = count;
			Array.Copy(byEcho, pointsByReturn, Math.Min(byEcho.Length, pointsByReturn.Length));
		}
	}
}
