/*==============================================================================*/
/// <summary>
/// CAD ブックファイル (.msf) を読み書きします。
/// </summary>
internal static class CadFormat
{
	/// <summary>
	/// Both signatures end in a NUL character, and that character counts toward each string's
	/// length.
	/// </summary>
	internal const string CadBookSignature = "MSF CadBook File\0";
	internal const string CadDataSignature = "MSF CadData File\0";
	internal const int Version0 = 0;
	internal const int Version1 = 1;

	//ファイル内セクション管理ファイル
	internal enum RecordKind : byte
	{
		/// <summary>
		/// The enum is backed by byte, so values run from 0 to 255; Terminator takes the top value,
		/// which leaves 13 to 254 unassigned.
		/// </summary>
		None = 0,
		Line = 1,
		Arc = 2,
		Circle = 3,
		Ellipse = 4,
		Polyline = 5,
		Text = 6,
		Dimension = 7,
		Hatch = 8,
		Image = 9,
		Group = 10,
		Layer = 11,
		Block = 12,
		Terminator = 255,
	}

	/*==============================================================================*/
}
