/*==============================================================================*/
public struct PlotArea
{
	/// <summary>
	/// Integer bounds with a single Scale for both axes, plus a separate X and Y offset stored as
	/// doubles.
	/// </summary>
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public double Scale;
	public double OffsetX;
	public double OffsetY;
}

/// <summary>
/// Uses the same integer bounds as PlotArea, but has a scale for each axis, including Z, instead of
/// one shared Scale.
/// </summary>
public struct PlotAreaExtended
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public double ScaleX;
	public double ScaleY;
	public double ScaleZ;
	public int Layer;
	public double Weight;
	public double Opacity;
}

/// <summary>
/// The corners are given as two integer points rather than as left, top, right and bottom edges,
/// and Width and Height are stored separately as doubles.
/// </summary>
public struct ViewBounds
{
	public int X1;
	public int Y1;
	public int X2;
	public int Y2;
	public double Zoom;
	public double Rotation;
	public double Tilt;
	public double Width;
	public double Height;
}

public struct ViewFrame
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public double Margin;
	public double Padding;
	public double Spacing;
	public double Gap;
	public int Count;
	public double Thickness;
	public double Ratio;
	public double Offset;
}

/// <summary>
/// All counts and start positions are ints, and Planes adds a third dimension beyond Columns and
/// Rows.
/// </summary>
public struct GridSize
{
	public int Columns;
	public int Rows;
	public int Planes;
	public int ColumnStart;
	public int RowStart;
	public int Index;
}

public struct TextStyle
{
	public int FontId;
	public int Size;
	public int ColorIndex;
	public int Flags;
	public double Width;
	public double Height;
	public double Spacing;
	public int Alignment;
	public double Angle;
	public double Indent;
	public double Tracking;
}

/// <summary>
/// An internal row and column pair, unlike the public structs above it.
/// </summary>
internal struct CellIndex
{
	public int Row;
	public int Column;
}

/*==============================================================================*/
internal static class TimingLimits
{
	/// <summary>
	/// Both limits equal 4, so a range from LowerLimit to UpperLimit contains only that one value.
	/// </summary>
	private const int LowerLimit = 4;
	private const int UpperLimit = 4;
}
