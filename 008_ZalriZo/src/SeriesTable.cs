/*
 * Keeps a table of named series, each with a 3D sample and a list of data points, and serves it by
 * row index to C1FlexGrid controls and statistics code. Rows map one-to-one to seriesList entries,
 * so every row argument must lie in 0 to RowCount - 1. ApplyRecords pushes a parallel list of
 * records into the series and marks the table modified, FlagPointsInRange chooses which points
 * count, and ComputeStatistics summarises only those flagged points.
 */
using System;
using System.Collections.Generic;
using Point3d = Msf.Geometry.Point3;
using ValueRange = MultiImageModel.BrightnessMprStretch;
using NumericUtil = TextFormatter;

partial class SeriesTable
{
	private partial class Series
	{
		private readonly string name;
		private readonly string firstValueText;
		private readonly string secondValueText;
		private readonly string valueText;
		private bool isEnabled;
		private readonly List<DataPoint> points;
		/// <summary>
		/// Display texts are computed once here; the first text comes from Y and the second from X,
		/// with Z as the value, each formatted with precision 3. A new series starts disabled.
		/// </summary>
		internal Series(string seriesName, in Point3d point)
		{
			sample = point;
			name = seriesName;
			firstValueText = NumericUtil.Format(point.Y, 3);
			secondValueText = NumericUtil.Format(point.X, 3);
			valueText = NumericUtil.Format(point.Z, 3);
			points = new List<DataPoint>();
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string FirstValueText
		{
			get
			{
				return firstValueText;
			}
		}

		public string SecondValueText
		{
			get
			{
				return secondValueText;
			}
		}

		public string ValueText
		{
			get
			{
				return valueText;
			}
		}

		public bool IsEnabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				isEnabled = value;
			}
		}

		internal Point3d Sample
		{
			get
			{
				return sample;
			}
		}

		internal List<DataPoint> Points
		{
			get
			{
				return points;
			}
		}

		[Serializable]
		internal sealed class PointComparers
		{
			public static Comparison<DataPoint> AscendingComparison;

			public static Comparison<DataPoint> DescendingComparison;

			public static readonly PointComparers Instance = new PointComparers();

			internal int ComparePoints(DataPoint first, DataPoint second)
			{
				return first.SortKey.CompareTo(second.SortKey);
			}
		}
	}

	private partial class DataPoint
	{
		private bool isFlagged;
		private readonly string displayLabel;
		private readonly string displayUnit;
		private readonly string displayTime;
		private readonly string displayNote;
		private readonly double value;
		private readonly double sortKey;
		internal DataPoint(bool flagged, in Point3d point, in Point3d reference) : this(in point, in reference)
		{
			IsFlagged = flagged;
		}

		public bool IsFlagged
		{
			get
			{
				return isFlagged;
			}
			set
			{
				isFlagged = value;
			}
		}

		public string DisplayLabel
		{
			get
			{
				return displayLabel;
			}
		}

		public string DisplayUnit
		{
			get
			{
				return displayUnit;
			}
		}

		public string DisplayTime
		{
			get
			{
				return displayTime;
			}
		}

		public string DisplayNote
		{
			get
			{
				return displayNote;
			}
		}

		internal Point3d Sample
		{
			get
			{
				return sample;
			}
		}

		internal double Value
		{
			get
			{
				return value;
			}
		}

		internal double SortKey
		{
			get
			{
				return sortKey;
			}
		}
	}

	[Serializable]
	private sealed class PointSelectors
	{
		public static Func<DataPoint, bool> PointFilter;

		public static readonly PointSelectors Instance = new PointSelectors();

		internal Point3d GetSeriesSample(Series series)
		{
			return series.Sample;
		}

		internal bool IsPointFlagged(DataPoint point)
		{
			return point.IsFlagged;
		}

		internal Point3d GetPointSample(DataPoint point)
		{
			return point.Sample;
		}
	}

	private readonly List<Series> seriesList = new List<Series>();
	private bool isModified;
	internal bool IsModified
	{
		get
		{
			return isModified;
		}
		private set
		{
			isModified = value;
		}
	}

	internal int RowCount
	{
		get
		{
			return seriesList.Count;
		}
	}

	internal double GetValue(int row)
	{
		return seriesList[row].Sample.Z;
	}

	/// <summary>
	/// The result shares the same Series objects, so edits through it affect this table; no
	/// matching rows gives null, not an empty table.
	/// </summary>
	internal SeriesTable FilterByEnabled(bool enabled)
	{
		SeriesTable result = new SeriesTable();
		foreach (Series current in seriesList)
		{
			if (current.IsEnabled != enabled)
			{
				continue;
			}
			result.seriesList.Add(current);
		}
		if (result.RowCount == 0)
		{
			return null;
		}
		return result;
	}

	internal bool IsRowEnabled(int row)
	{
		return seriesList[row].IsEnabled;
	}

	internal string GetRowName(int row)
	{
		return seriesList[row].Name;
	}
	internal void BindGrid(C1.Win.C1FlexGrid.C1FlexGrid grid)
	{
		// Clearing the data source before assigning makes the grid drop its old binding first.
		grid.DataSource = null;
		grid.DataSource = seriesList;
	}
	internal void BindRowGrid(C1.Win.C1FlexGrid.C1FlexGrid grid, int row)
	{
		grid.DataSource = null;
		grid.DataSource = seriesList[row].Points;
	}
	/// <summary>
	/// records is indexed in step with seriesList, so it needs at least RowCount entries; column
	/// and offset go unchanged to every series.
	/// </summary>
	internal void ApplyRecords(List<ValueRecord> records, int column, double offset)
	{
		for (int i = 0; i < seriesList.Count; i++)
		{
			Series series = seriesList[i];
			ValueRecord record = records[i];
			int index = column;
			double shift = offset;
			series.Apply(record, index, shift);
		}
		IsModified = true;
	}
	private sealed class PointSortContext
	{
		public Series Series;

		public SeriesTable Owner;

		internal int ComparePointsBySeries(DataPoint first, DataPoint second)
		{
			// Orders points by their distance to the series' own sample, nearest first.
			return Owner.GetDistance(first.Sample, Series.Sample).CompareTo(Owner.GetDistance(second.Sample, Series.Sample));
		}
	}

	/// <summary>
	/// Only flagged points count, and rms is the root mean square: flagged values 1, 2 and 3 give
	/// count 3, mean 2, rms sqrt(14/3) rounded to 2.16, min 1 and max 3. Mean and rms are rounded
	/// with precision 3, while min and max stay raw. With no flagged points all four outputs are 0.
	/// </summary>
	internal int ComputeStatistics(int row, out double mean, out double rms, out double min, out double max)
	{
		int count = 0;
		double sum = 0.0;
		double sumOfSquares = 0.0;
		min = double.MaxValue;
		max = double.MinValue;
		foreach (DataPoint current in seriesList[row].Points)
		{
			if (current.IsFlagged)
			{
				count++;
				sum += current.Value;
				sumOfSquares += current.Value * current.Value;
				if (min > current.Value)
				{
					min = current.Value;
				}
				if (max < current.Value)
				{
					max = current.Value;
				}
			}
		}
		if (count == 0)
		{
			min = max = mean = rms = 0.0;
			return count;
		}
		mean = NumericUtil.Round(sum / count, 3);
		rms = NumericUtil.Round(Math.Sqrt(sumOfSquares / count), 3);
		return count;
	}

	internal void FlagPointsInRange(int row, ValueRange range)
	{
		foreach (DataPoint current in seriesList[row].Points)
		{
			// Every point is reset, so points outside the range lose their flag. The 1E-10 slack
			// widens both ends: with Min 1 and Max 2, Z = 2 is flagged because 2 < 2 + 1E-10,
			// while Z = 2.001 is not.
			current.IsFlagged = (current.Sample.Z >= range.Min - 1E-10 && current.Sample.Z < range.Max + 1E-10);
		}
	}
}
