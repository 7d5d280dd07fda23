/*
 * Reads a binary scan file, splits it into marker-delimited blocks, validates each block and turns
 * it into arrays of SampleRecord with a timestamp and angle for each shot, while keeping running
 * totals in a ScnDataStatus. CycleReader pulls 1 MiB chunks into one reused buffer and uses
 * PatternSearcher to find the block boundaries. Each block is checked by VerifyChecksum and then
 * decoded by ParseBlock through one of three per-shot readers. AngleMath blends two degree angles
 * across the 0/360 wrap. LayoutHelpers holds export settings, writes a marshalled header and tests
 * timestamps against segment ranges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ZalriZo.Data;
using Msf.UI;
using Md5Hasher = System.Security.Cryptography.MD5CryptoServiceProvider;

/// <summary>
/// Must be enumerated through Blocks once, then disposed; Progress and Status update as blocks are
/// parsed.
/// </summary>
internal sealed class CycleReader : IDisposable
{
	/// <summary>
	/// Every block starts with these four bytes, so the next occurrence marks where the current
	/// block ends.
	/// </summary>
	private static readonly byte[] Marker = new byte[4]
	{
		71,
		83,
		67,
		78
	};

	private const int BufferSize = 1048576;

	private readonly int timeZoneOffset;

	private readonly long timeOffset;

	private readonly FileStream stream;

	/// <summary>
	/// Counts the bytes of blocks delimited by a following marker, which drives Progress.
	/// </summary>
	private int bytesProcessed;

	private readonly byte[] buffer = new byte[1048576];

	private readonly PatternSearcher searcher = new PatternSearcher(Marker);

	private readonly ScnDataStatus status = new ScnDataStatus();

	/// <summary>
	/// Percentage of the file consumed; for example 524288 of 2097152 bytes gives 25.0.
	/// </summary>
	internal double Progress => (double)bytesProcessed * 100.0 / (double)stream.Length;

	internal ScnDataStatus Status => status;

	internal CycleReader(string path, int timeZoneOffset, long timeOffset)
	{
		this.timeZoneOffset = timeZoneOffset;
		this.timeOffset = timeOffset;
		stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576);
	}

	public void Dispose()
	{
		stream?.Dispose();
	}

	/// <summary>
	/// Lazy iterator: yields nothing if the first chunk has no marker, and it skips blocks that
	/// ParseBlock rejects.
	/// </summary>
	internal IEnumerable<SampleRecord[]> Blocks()
	{
		int bytesRead = stream.Read(buffer, 0, 1048576);
		int blockStart = searcher.Search(buffer, 0, bytesRead);
		if (blockStart == -1)
		{
			yield break;
		}
		while (true)
		{
			// Searching from just past the marker stops the block from matching its own start.
			int blockEnd = searcher.Search(buffer, blockStart + Marker.Length, bytesRead);
			if (blockEnd == -1)
			{
				// The next marker is not in the buffer, so the partial block is moved to the front
				// and the rest is refilled; for example, a block starting at 1048000 of 1048576
				// moves 576 bytes and reads up to 1048000 more.
				int remaining = bytesRead - blockStart;
				Buffer.BlockCopy(buffer, blockStart, buffer, 0, remaining);
				bytesRead = stream.Read(buffer, remaining, 1048576 - remaining) + remaining;
				blockStart = 0;
				blockEnd = searcher.Search(buffer, Marker.Length, bytesRead);
				if (blockEnd == -1)
				{
					// No marker even after the refill, so the rest of the data is treated as the
					// final block.
					SampleRecord[] lastRecords = ParseBlock(0, bytesRead);
					if (lastRecords != null)
					{
						yield return lastRecords;
					}
					yield break;
				}
			}
			bytesProcessed += blockEnd - blockStart;
			SampleRecord[] records = ParseBlock(blockStart, blockEnd - blockStart);
			if (records != null)
			{
				yield return records;
			}
			blockStart = blockEnd;
		}
	}

	/// <summary>
	/// Returns null for blocks that fail the size, checksum or header checks; the header fields are
	/// big-endian 32-bit values.
	/// </summary>
	private SampleRecord[] ParseBlock(int offset, int length)
	{
		if (length < 8)
		{
			return null;
		}
		if (!VerifyChecksum(offset, length))
		{
			return null;
		}
		using (MemoryStream memoryStream = new MemoryStream(buffer, offset, length))
		{
			ScnDataStatus scnDataStatus = Status;
			// Counts every block that passes the checksum, even one rejected later;
			// EnabledCycleCount counts only fully decoded blocks.
			scnDataStatus.CycleCount = scnDataStatus.CycleCount + 1;
			// Skips the leading marker.
			SkipField(memoryStream);
			int size = ReadInt32(memoryStream);
			// The stored size excludes 12 bytes, so a size of 4088 must match a block length of
			// 4100.
			if (length != size + 12)
			{
				return null;
			}
			if (ReadUInt32(memoryStream) != 12)
			{
				return null;
			}
			if (ReadUInt32(memoryStream) == 0)
			{
				return null;
			}
			uint startMilliseconds = ReadUInt32(memoryStream);
			// Angles are stored in thousandths of a degree: 90000 becomes 90 degrees, then pi/2
			// radians.
			double startAngle = MathUtil.ToRadians(ReadUInt32(memoryStream) / 1000.0);
			double angleRange = MathUtil.ToRadians(ReadUInt32(memoryStream) / 1000.0);
			int echoCount = ReadInt32(memoryStream);
			SkipField(memoryStream);
			SkipField(memoryStream);
			SkipField(memoryStream);
			int format = ReadInt32(memoryStream);
			byte quality = (byte)ReadInt32(memoryStream);
			uint endMilliseconds = ReadUInt32(memoryStream);
			uint seconds = ReadUInt32(memoryStream);
			// A zero seconds field throws, which ends the enumeration instead of skipping the
			// block.
			if (seconds == 0)
			{
				throw new MException(4);
			}
			// An end earlier than the start means the cycle crossed midnight; with start 86399900
			// and end 100, the end becomes 86400100, a 200 ms span.
			if (endMilliseconds < startMilliseconds)
			{
				endMilliseconds += 86400000;
			}
			long baseTime = FileTimeHelper.UnixToFileTime(seconds, -timeZoneOffset);
			int shotCount = ReadInt32(memoryStream);
			// Requires at least four bytes per record in what remains; the multiplication is done
			// in long so that large counts cannot overflow.
			if (shotCount <= 0 || echoCount <= 0 || (long)shotCount * (long)echoCount > (length - memoryStream.Position) / 4)
			{
				return null;
			}
			long startTime = baseTime + FileTimeHelper.MillisecondsToTicks(startMilliseconds) + timeOffset;
			long endTime = baseTime + FileTimeHelper.MillisecondsToTicks(endMilliseconds) + timeOffset;
			// Shots are spread evenly: the angle falls by angleStep from -startAngle, and the time
			// offset adds up as a double and is rounded per shot, so rounding errors do not build
			// up.
			double angleStep = angleRange / (double)shotCount;
			double angle = 0.0 - startAngle;
			double tickStep = FileTimeHelper.MillisecondsToTicksDouble((double)(endMilliseconds - startMilliseconds) / (double)shotCount);
			double tickOffset = 0.0;
			SampleRecord[] records = new SampleRecord[shotCount * echoCount];
			int index = 0;
			// Each reader consumes one shot and advances index by the records it writes: one for
			// format 8, two for format 12 and four for format 16.
			switch (format)
			{
			case 8:
				while (index < records.Length)
				{
					long time = startTime + (long)Math.Round(tickOffset);
					ReadFormat8(memoryStream, records, angle, time, quality, ref index);
					angle -= angleStep;
					tickOffset += tickStep;
				}
				break;
			case 12:
				while (index < records.Length)
				{
					long time = startTime + (long)Math.Round(tickOffset);
					ReadFormat12(memoryStream, records, angle, time, quality, ref index);
					angle -= angleStep;
					tickOffset += tickStep;
				}
				break;
			case 16:
				while (index < records.Length)
				{
					long time = startTime + (long)Math.Round(tickOffset);
					ReadFormat16(memoryStream, records, angle, time, quality, ref index);
					angle -= angleStep;
					tickOffset += tickStep;
				}
				break;
			}
			// long.MinValue means the start is not set yet, so the first decoded block fixes
			// StartTime, while EndTime keeps the latest block.
			if (Status.StartTime == long.MinValue)
			{
				Status.StartTime = startTime;
			}
			Status.EnabledCycleCount++;
			Status.DataFormat = format;
			Status.EndTime = endTime;
			Status.PointCount += records.Count((SampleRecord record) => record.IsValid);
			return records;
		}
	}

	/// <summary>
	/// The last four bytes are either a fixed tag, accepted without hashing, or the first four
	/// bytes of an MD5 hash of the block minus those bytes.
	/// </summary>
	private bool VerifyChecksum(int offset, int length)
	{
		int end = offset + length;
		byte b = buffer[end - 4];
		byte b2 = buffer[end - 3];
		byte b3 = buffer[end - 2];
		byte b4 = buffer[end - 1];
		if (b == 77 && b2 == 83 && b3 == 70 && b4 == 0)
		{
			return true;
		}
		using (Md5Hasher hasher = new Md5Hasher())
		{
			byte[] array = hasher.ComputeHash(buffer, offset, length - 4);
			return array[0] == b && array[1] == b2 && array[2] == b3 && array[3] == b4;
		}
	}

	/// <summary>
	/// One record per shot: distance, then intensity. Intensity is scaled linearly and clamped to
	/// 0..255; for example, 4096 gives (0 + 3) * 2.55 = 7.65.
	/// </summary>
	private static void ReadFormat8(Stream stream, IList<SampleRecord> records, double angle, long time, byte quality, ref int index)
	{
		int distance = ReadInt32(stream);
		uint intensity = ReadUInt32(stream);
		double scale = (0.016429539295392953 * (double)((long)intensity - 4096L) + 3.0) * 2.55;
		records[index++] = new SampleRecord
		{
			Timestamp = time,
			Minimum = ToMeters(distance),
			Maximum = angle,
			Kind = 1,
			Scale = (float)MathUtil.Clamp(scale, 0.0, 255.0),
			Quality = quality,
			IsValid = (distance != int.MaxValue && distance != int.MinValue)
		};
	}

	/// <summary>
	/// Two 6-byte records per shot, each holding a distance, a kind byte and a scale byte. The
	/// second is marked invalid when its kind repeats the first's; the first cannot match because
	/// previousKind starts at -1.
	/// </summary>
	private static void ReadFormat12(Stream stream, IList<SampleRecord> records, double angle, long time, byte quality, ref int index)
	{
		int previousKind = -1;
		for (int i = 0; i < 2; i++)
		{
			int distance = ReadInt32(stream);
			byte kind = (byte)stream.ReadByte();
			byte scale = (byte)stream.ReadByte();
			records[index++] = new SampleRecord
			{
				Timestamp = time,
				Minimum = ToMeters(distance),
				Maximum = angle,
				Kind = kind,
				Scale = scale,
				Quality = quality,
				IsValid = (previousKind != kind && distance != int.MaxValue && distance != int.MinValue)
			};
			previousKind = kind;
		}
	}

	/// <summary>
	/// Four distances per shot with kinds 1 to 4; no scale is read in this format.
	/// </summary>
	private static void ReadFormat16(Stream stream, IList<SampleRecord> records, double angle, long time, byte quality, ref int index)
	{
		for (byte b = 1; b <= 4; b = (byte)(b + 1))
		{
			int distance = ReadInt32(stream);
			records[index++] = new SampleRecord
			{
				Timestamp = time,
				Minimum = ToMeters(distance),
				Maximum = angle,
				Kind = b,
				Quality = quality,
				IsValid = (distance != int.MaxValue && distance != int.MinValue)
			};
		}
	}

	/// <summary>
	/// Big-endian: bytes 00 00 27 10 give 10000.
	/// </summary>
	private static int ReadInt32(Stream stream)
	{
		int b = stream.ReadByte();
		int b2 = stream.ReadByte();
		int b3 = stream.ReadByte();
		int b4 = stream.ReadByte();
		return (b << 24) | (b2 << 16) | (b3 << 8) | b4;
	}

	private static uint ReadUInt32(Stream stream)
	{
		int b = stream.ReadByte();
		int b2 = stream.ReadByte();
		int b3 = stream.ReadByte();
		int b4 = stream.ReadByte();
		return (uint)((b << 24) | (b2 << 16) | (b3 << 8) | b4);
	}

	/// <summary>
	/// Discards one 4-byte field.
	/// </summary>
	private static void SkipField(Stream stream)
	{
		stream.ReadByte();
		stream.ReadByte();
		stream.ReadByte();
		stream.ReadByte();
	}

	/// <summary>
	/// Distances are in ten-thousandths of a metre, so 25000 becomes 2.5.
	/// </summary>
	private static double ToMeters(int value)
	{
		return (double)value / 10000.0;
	}
}
internal class AngleMath
{
	private readonly SheetMetadata metadata;

	internal AngleMath(SheetMetadata metadata)
	{
		this.metadata = metadata;
	}

	/// <summary>
	/// Normalises both angles to 0..360 for inputs from -360 upward. When they are 180 or more
	/// apart, the larger one is shifted down by 360 so the blend goes the short way: 350 and 10 at
	/// 0.5 give Lerp(-10, 10, 0.5) = 0. The result can be negative.
	/// </summary>
	private static double InterpolateAngle(double from, double to, double amount)
	{
		from = (from + 360.0) % 360.0;
		to = (to + 360.0) % 360.0;
		if (Math.Abs(from - to) < 180.0)
		{
			return MathUtil.Lerp(from, to, amount);
		}
		if (from > to)
		{
			return MathUtil.Lerp(from - 360.0, to, amount);
		}
		if (to > from)
		{
			return MathUtil.Lerp(from, to - 360.0, amount);
		}
		return from;
	}
}
/// <summary>
/// Skip search: after a miss, the byte just past the window decides the jump.
/// </summary>
internal class PatternSearcher
{
	private readonly byte[] pattern;

	private readonly int length;

	private readonly Dictionary<byte, int> shifts;

	internal PatternSearcher(byte[] pattern)
	{
		this.pattern = pattern;
		length = pattern.Length;
		// A byte that occurs more than once keeps its last position, which gives the smaller and
		// safe shift; for a 4-byte pattern the last byte shifts 1 and the first shifts 4.
		shifts = new Dictionary<byte, int>(length);
		for (int i = 0; i < length; i++)
		{
			shifts[pattern[i]] = length - i;
		}
	}

	/// <summary>
	/// Scans data from start up to end, exclusive, and returns the match index or -1.
	/// </summary>
	internal int Search(byte[] data, int start, int end)
	{
		for (int i = start; i <= end - length; i += Shift(data[i + length]))
		{
			int j;
			for (j = 0; j < length && data[i + j] == pattern[j]; j++)
			{
			}
			if (j == length)
			{
				return i;
			}
			// Stops at the last window, because the shift would read data[end], which may lie past
			// the array.
			if (i == end - length)
			{
				break;
			}
		}
		return -1;
	}

	private int Shift(byte value)
	{
		int shift;
		// Bytes not in the pattern jump the whole window plus one.
		return shifts.TryGetValue(value, out shift) ? shift : (length + 1);
	}
}
internal partial class LayoutHelpers
{
	private const string CompanyName = "Example Works Ltd.";

	private const string ProductName = "GARLAREL Processing Pro";

	private const double MillisecondsPerSecond = 1000.0;

	private const int Version = 2;

	private const int SampleLimit = 500;

	private readonly uint[] counters;

	private readonly bool isFiltered;

	private readonly SegmentList scanData;

	private readonly ExportMode scanInfo;

	private readonly ExportScope scanOptions;

	private readonly double scale;

	private readonly long startTime;

	private readonly DisplaySettings settings;

	private readonly byte channel;

	private readonly double interval;

	private readonly bool flagA;

	private readonly bool flagB;

	private readonly double minLatitude;

	private readonly double maxLatitude;

	private readonly double[] referenceAngles;

	private readonly bool[] flagsLow;

	private readonly bool[] flagsHigh;

	private readonly string label;

	private bool isRunning;

	private uint checksum;

	internal uint CheckSum
	{
		get
		{
			return checksum;
		}
		private set
		{
			checksum = value;
		}
	}

	/// <summary>
	/// A NaN fieldOfView removes the latitude limits. Otherwise the window is centred on -90
	/// degrees; for example, 60 gives -120 to -60 degrees, stored in radians.
	/// </summary>
	internal LayoutHelpers(bool isFiltered, SegmentList scanData, ExportMode scanInfo, ExportScope scanOptions, double scale, long startTime, DisplaySettings settings, ViewOptions primaryView, double fieldOfView, ViewOptions secondaryView, byte channel, double interval, bool flagA, bool flagB, string label)
	{
		counters = new uint[4];
		this.isFiltered = isFiltered;
		this.scanData = scanData;
		this.scanInfo = scanInfo;
		this.scanOptions = scanOptions;
		this.scale = scale;
		this.startTime = startTime;
		this.settings = settings;
		this.primaryView = primaryView;
		this.secondaryView = secondaryView;
		this.channel = channel;
		this.interval = interval;
		this.flagA = flagA;
		this.flagB = flagB;
		this.label = label;
		if (double.IsNaN(fieldOfView))
		{
			minLatitude = double.MinValue;
			maxLatitude = double.MaxValue;
		}
		else
		{
			minLatitude = MathUtil.ToRadians(-90.0 - fieldOfView / 2.0);
			maxLatitude = MathUtil.ToRadians(-90.0 + fieldOfView / 2.0);
		}
		referenceAngles = new double[3]
		{
			MathUtil.ToRadians(AppState2.Locale.ReferenceAngleX),
			MathUtil.ToRadians(AppState2.Locale.ReferenceAngleY),
			MathUtil.ToRadians(AppState2.Locale.ReferenceAngleZ)
		};
		// Other PointColorType values leave activeView unassigned.
		switch (settings.PointColorType)
		{
		case ColorType.Subview1:
			activeView = settings.Subview1Options;
			break;
		case ColorType.Subview2:
			activeView = settings.Subview2Options;
			break;
		case ColorType.CrossSection:
			activeView = settings.CrossSectionOptions;
			break;
		case ColorType.Map:
			activeView = settings.MapOptions;
			break;
		}
		// Index 0..3 corresponds to echo or mirror 1..4.
		flagsLow = new bool[4]
		{
			settings.Echo1,
			settings.Echo2,
			settings.Echo3,
			settings.Echo4
		};
		flagsHigh = new bool[4]
		{
			settings.Mirror1,
			settings.Mirror2,
			settings.Mirror3,
			settings.Mirror4
		};
	}

	/// <summary>
	/// The array is pinned so that StructureToPtr writes to a fixed address, and it is freed in
	/// finally. Only the first ColumnWidth bytes are written, followed by two zero bytes.
	/// </summary>
	private static void WriteHeader(BinaryWriter writer, in LayoutMetrics metrics)
	{
		byte[] array = new byte[LayoutMetrics.Size];
		GCHandle gCHandle = GCHandle.Alloc(array, GCHandleType.Pinned);
		try
		{
			Marshal.StructureToPtr(metrics, gCHandle.AddrOfPinnedObject(), fDeleteOld: false);
		}
		finally
		{
			gCHandle.Free();
		}
		writer.Write(array, 0, metrics.ColumnWidth);
		for (int j = 0; j < 2; j++)
		{
			writer.Write((byte)0);
		}
	}

	/// <summary>
	/// Bounds are inclusive, and only enabled ranges count unless isFiltered accepts every time.
	/// </summary>
	private bool HasEntryIn(long time)
	{
		if (isFiltered)
		{
			return true;
		}
		return scanData.Items.Any((SegmentRange range) => range.IsEnabled && range.StartTicks <= time && range.EndTicks >= time);
	}

	/// <summary>
	/// Returns the first range that holds time, ignoring IsEnabled; 0 is also returned when no
	/// range matches.
	/// </summary>
	private int FindIndex(long time)
	{
		for (int i = 0; i < scanData.Items.Count; i++)
		{
			if (time >= scanData.Items[i].StartTicks && time <= scanData.Items[i].EndTicks)
			{
				return i;
			}
		}
		return 0;
	}
}
