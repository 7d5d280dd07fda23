/// <summary>
/// Defines shared enumerations, most of them int-backed and two of them uint-backed, along with one
/// flags set and a CAD line-type set in its own namespace.
/// </summary>
public enum Priority : int
{
	Low = 0,
	Mid = 1,
	High = 2,
	Max = 3,
}

public enum Phase : int
{
	Start = 0,
	Middle = 1,
	End = 2,
}

public enum Density : int
{
	Small = 0,
	Medium = 1,
	Large = 2,
}

public enum Toggle : int
{
	Off = 0,
	On = 1,
}

/// <summary>
/// Each member is a distinct power of two, so flags combine with bitwise OR; for example, Bold |
/// Underline is 5, and None (0) means no bits are set.
/// </summary>
[System.Flags]
public enum FontFlags : int
{
	None = 0,
	Bold = 1,
	Italic = 2,
	Underline = 4,
	Strikeout = 8,
	Hidden = 16,
	Locked = 32,
	Frozen = 64,
	Visible = 128,
}

public enum Availability : int
{
	Unset = 0,
	Set = 1,
}

public enum Rank : int
{
	Zero = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
}

public enum ShapeKind : int
{
	Linear = 0,
	Radial = 1,
	Square = 2,
	Circle = 3,
	Diamond = 4,
	Triangle = 5,
	Star = 6,
}

/// <summary>
/// The uint backing keeps these values from being negative, and default(Visibility) is Hidden
/// because Hidden is 0.
/// </summary>
public enum Visibility : uint
{
	Hidden = 0u,
	Shown = 1u,
}

/// <summary>
/// default(JobState) is Idle, because Idle is 0.
/// </summary>
public enum JobState : uint
{
	Idle = 0u,
	Busy = 1u,
	Paused = 2u,
	Done = 3u,
}

public enum AccessMode : int
{
	Read = 0,
	Write = 1,
	Append = 2,
}

public enum Stage : int
{
	Begin = 0,
	Step = 1,
	Loop = 2,
	Finish = 3,
}

public enum Level : int
{
	Level0 = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
	Level6 = 6,
	Level7 = 7,
	Level8 = 8,
	Level9 = 9,
}

namespace TelneTo.Data.CadData {
	/// <summary>
	/// CAD デザイナストリームファイルの線種を表します。
	/// </summary>
	public enum McLineType : int
	{
		/// <summary>
		/// 実線を表します。
		/// </summary>
		Solid = 0,
		/// <summary>
		/// 点線を表します。
		/// </summary>
		Dot = 1,
		/// <summary>
		/// 破線を表します。
		/// </summary>
		Dash = 2,
		/// <summary>
		/// 1点鎖線を表します。
		/// </summary>
		DashDot = 3,
		/// <summary>
		/// 2点鎖線を表します。
		/// </summary>
		DashDotDot = 4,
	}
}
