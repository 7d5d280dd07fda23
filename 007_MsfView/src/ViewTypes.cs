using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Msf.Geometry;
using Coordinate = Msf.Geometry.Point;

/// <summary>
/// Whole-number origin that a batch of float vertices is stored relative to.
/// </summary>
public readonly struct BatchConfig
{
	public static readonly BatchConfig Zero = new BatchConfig(0, 0, 0);

	public readonly int X;
	public readonly int Y;
	public readonly int Z;

	public BatchConfig(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}
}

/// <summary>
/// A position and an RGBA byte colour, laid out as the XyzRgba draw format reads it (16 bytes).
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ColorVertex
{
	public const int Size = 16;

	public float X;
	public float Y;
	public float Z;
	public byte R;
	public byte G;
	public byte B;
	public byte A;

	public ColorVertex(float x, float y, float z, Color color)
	{
		X = x;
		Y = y;
		Z = z;
		R = color.R;
		G = color.G;
		B = color.B;
		A = color.A;
	}
}

/// <summary>
/// A point of a stroke glyph, or a texture coordinate.
/// </summary>
public struct GlyphPoint
{
	public static readonly GlyphPoint Empty = new GlyphPoint();

	public float X;
	public float Y;

	public static explicit operator GlyphPoint(Coordinate p) => new GlyphPoint { X = (float)p.X, Y = (float)p.Y };
}

/// <summary>
/// A column and row pair: a tile index, or a pixel location.
/// </summary>
public readonly struct TileIndex : IEquatable<TileIndex>
{
	public readonly int X;
	public readonly int Y;

	public TileIndex(int x, int y)
	{
		X = x;
		Y = y;
	}

	public bool Equals(TileIndex other) => X == other.X && Y == other.Y;
	public override bool Equals(object obj) => obj is TileIndex t && Equals(t);
	public override int GetHashCode() => X * 397 ^ Y;
}

/// <summary>
/// Progress sink of a long download; it is a BackgroundWorker.
/// </summary>
public interface IProgressReporter
{
	void SetMessage(string message);
	void ReportProgress(int current, int total);
	void SetProgress(double percent);
}

/// <summary>
/// Angles in whole degrees, and the angles that bound a full turn.
/// </summary>
internal static class AngleMath
{
	public static Direction2D Start => Angles.Zero;
	public static Direction2D Round => Angles.FullTurn;
	public static double Cos(int degrees) => Angles.Cos(degrees);
	public static double Sin(int degrees) => Angles.Sin(degrees);
}

internal static class DimensionHelper
{
	/// <summary>Rounds value down to a whole multiple of step.</summary>
	public static double Round(double value, double step) => Math.Floor(value / step) * step;
	public static double ToRadian(double degrees) => degrees * Math.PI / 180.0;
}

namespace MsfView
{
	/// <summary>Marks a control that GL draws into.</summary>
	public interface IRenderSurface
	{
	}

	[Flags]
	public enum TextAlign
	{
		Left = 0,
		Center = 1,
		Right = 2,
		Top = 0,
		Middle = 4,
		Bottom = 8,
	}

	/// <summary>
	/// Three floats (12 bytes), the Xyz draw format.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Vertex
	{
		public const int Size = 12;
		public const int SIZE = Size;

		public float X;
		public float Y;
		public float Z;

		public Vertex(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static explicit operator Vertex(Point3 p) => new Vertex((float)p.X, (float)p.Y, (float)p.Z);
	}
}
