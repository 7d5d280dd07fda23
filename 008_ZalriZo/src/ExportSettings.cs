/*
 * Holds locally saved export settings (two paths, a height offset and a subview line list) and
 * keeps subview lines, each a segment with a width, in memory. SetSubviewWidth updates or appends
 * entries in SubviewLines. The list can round-trip through a UTF-8 JSON string via
 * ParseSubviewLines and SerializeSubviewLines, and SubviewLineList holds that string form,
 * settable only inside the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using ZalriZo.Data;
using Msf.Geometry;
using TelneTo.Document;
using DialogState = Msf.Geometry.Segment;
using NumericUtil = TextFormatter;

partial class ExportSettings
{
	private string lastExportPath = string.Empty;
	private string lastOutputReportsPath = string.Empty;
	private double exportHeightOffset;
	private string subviewLineList;
	private List<SubviewLine> subviewLines = new List<SubviewLine>();
	[Setting("LastExportPath", MSettingSaveLevels.Local)]
	public string LastExportPath
	{
		get
		{
			return lastExportPath;
		}
		set
		{
			lastExportPath = value;
		}
	}

	[Setting("LastOutputReportsPath", MSettingSaveLevels.Local)]
	public string LastOutputReportsPath
	{
		get
		{
			return lastOutputReportsPath;
		}
		set
		{
			lastOutputReportsPath = value;
		}
	}

	[Setting("ExportHeightOffset", MSettingSaveLevels.Local)]
	public double ExportHeightOffset
	{
		get
		{
			return exportHeightOffset;
		}
		set
		{
			exportHeightOffset = value;
		}
	}

	[Setting("SubviewLineList", MSettingSaveLevels.Local)]
	public string SubviewLineList
	{
		get
		{
			return subviewLineList;
		}
		private set
		{
			subviewLineList = value;
		}
	}

	internal List<SubviewLine> SubviewLines
	{
		get
		{
			return subviewLines;
		}
		set
		{
			subviewLines = value;
		}
	}

	/// <summary>
	/// Only the first line accepted by scope.Matches is considered. A width within NearlyEqual of
	/// the new one leaves it alone, otherwise the width is overwritten, and with no match a new
	/// line is appended; e.g. an existing 2.0 and a request of 3.0 becomes 3.0.
	/// </summary>
	internal void SetSubviewWidth(DialogState segment, double width)
	{
		WidthFilterScope scope = new WidthFilterScope();
		scope.Segment = segment;
		// The predicate is built once and cached in WidthMatch; Segment must be set before it
		// runs.
		foreach (SubviewLine current in SubviewLines.Where(scope.WidthMatch ?? (scope.WidthMatch = new Func<SubviewLine, bool>(scope.Matches))))
		{
			if (NumericUtil.NearlyEqual(current.Width, width))
			{
				return;
			}
			current.Width = width;
			return;
		}
		SubviewLines.Add(new SubviewLine(in scope.Segment, width));
	}

	private static List<SubviewLine> ParseSubviewLines(string text)
	{
		List<SubviewLine> result;
		// Null or empty text yields a new empty list; other text is encoded as UTF-8 and read as a
		// JSON array of SubviewLine.
		if (!string.IsNullOrEmpty(text))
		{
			using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
			{
				result = (List<SubviewLine>)new DataContractJsonSerializer(typeof(List<SubviewLine>)).ReadObject(memoryStream);
				return result;
			}
		}
		result = new List<SubviewLine>();
		return result;
	}

	private string SerializeSubviewLines()
	{
		string result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			new DataContractJsonSerializer(typeof(List<SubviewLine>)).WriteObject(memoryStream, SubviewLines);
			result = Encoding.UTF8.GetString(memoryStream.ToArray());
		}
		return result;
	}

	private sealed partial class WidthFilterScope
	{
		public Func<SubviewLine, bool> WidthMatch;
	}
}
