using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// The import's time record: point times are kept at most one per DownsampleStep, and written with
/// the trajectory's source as text files beside the import's other outputs.
/// </summary>
internal sealed partial class WorldFileWriter
{
	internal WorldFileWriter()
	{
		_bufferTimestamp = new List<long>();
		_savedTimestamp = long.MinValue;
	}

	/// <summary>
	/// Keeps the time when it is at least DownsampleStep after the last one kept.
	/// </summary>
	internal void AddTimestamp(long time)
	{
		if (_savedTimestamp != long.MinValue && time - _savedTimestamp < DownsampleStep)
		{
			return;
		}
		_savedTimestamp = time;
		_bufferTimestamp.Add(time);
	}

	/// <summary>
	/// The trajectory's source log and its EPSG code, one per line.
	/// </summary>
	internal void WriteTrajectory(string filePath, string sourcePath, int epsg)
	{
		File.WriteAllLines(filePath, new[] { sourcePath, epsg.ToString(CultureInfo.InvariantCulture) });
	}

	/// <summary>
	/// The kept point times as seconds after startTime, one per line to three decimals.
	/// </summary>
	internal void WriteTimeInfo(string filePath, long startTime)
	{
		using (StreamWriter w = new StreamWriter(filePath))
		{
			foreach (long time in _bufferTimestamp)
			{
				w.WriteLine((FileTimeHelper.TicksToMilliseconds(time - startTime) / 1000.0).ToString("F3", CultureInfo.InvariantCulture));
			}
		}
	}
}
