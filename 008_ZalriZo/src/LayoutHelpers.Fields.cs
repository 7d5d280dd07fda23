using System.Runtime.InteropServices;

/// <summary>
/// The fields the export layout keeps: the view options it was given and the one the colour type
/// selects, and the header's measured size and column width.
/// </summary>
internal partial class LayoutHelpers
{
	private readonly ViewOptions primaryView;

	private readonly ViewOptions secondaryView;

	private readonly ColorRamp activeView;

	/// <summary>
	/// The point file's header as it is written (a LAS 1.2 public header block, 227 bytes), then
	/// the number of those bytes: columnWidth comes last, so it is measured but not written.
	/// </summary>
	private partial struct LayoutMetrics
	{
		private static readonly int size;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		private byte[] signature;

		private ushort fileSourceId;

		private ushort globalEncoding;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		private byte[] projectId;

		private byte versionMajor;

		private byte versionMinor;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		private byte[] systemIdentifier;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		private byte[] generatingSoftware;

		private ushort creationDay;

		private ushort creationYear;

		private ushort headerSize;

		private uint pointDataOffset;

		private uint recordCount;

		private byte pointFormat;

		private ushort pointLength;

		private uint pointCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		private uint[] pointsByReturn;

		private double scaleX, scaleY, scaleZ;

		private double offsetX, offsetY, offsetZ;

		private double maxX, minX, maxY, minY, maxZ, minZ;

		private int columnWidth;

		internal static int Size => size;
	}
}
