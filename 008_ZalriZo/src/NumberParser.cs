/*
 * Reads decimal numbers in place from a string at a caller-held position, and turns comma
 * separated text into coordinate points. TryParseNumber reads a sign, ReadDecimal gathers up to 17
 * significant digits into a DecimalParts mantissa and exponent, ReadExponent adds any e/E suffix,
 * and Compose scales the result to a double. ParsePoints calls TryParseNumber two or three times
 * per point.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Parses decimal numbers with an optional sign, fraction and exponent from text.
/// </summary>
internal static class NumberParser {
	private static readonly double[] PowersOfTen = new double[] {
		1d,
		1e1,
		1e2,
		1e3,
		1e4,
		1e5,
		1e6,
		1e7,
		1e8,
		1e9,
		1e10,
		1e11,
		1e12,
		1e13,
		1e14,
		1e15,
		1e16,
		1e17,
		1e18,
	};

	private const int MaxExponent = 308;
	/// <summary>
	/// Later digits only raise DigitCount, so the mantissa stays below 10^17 and fits the long in
	/// Compose.
	/// </summary>
	private const int MaxDigits = 17;

	/// <summary>
	/// On failure value is 0 and position returns to where it was, sign included, so "-x" consumes
	/// nothing.
	/// </summary>
	internal static bool TryParseNumber(string text, ref int position, out double value) {
		int start = position;

		int sign = ReadSign(text, ref position);

		DecimalParts parts = default;

		if (ReadDecimal(text, ref position, ref parts)) {
			parts.Exponent += (short)ReadExponent(text, ref position);

			value = Compose(parts, sign);

			return true;
		}

		value = 0;

		position = start;

		return false;
	}

	/// <summary>
	/// Below -308 the divisor is split because powers above 10^308 overflow a double: exponent -320
	/// divides by 10^12 and then by 1e308.
	/// </summary>
	private static double Compose(in DecimalParts parts, int sign) {
		long value = sign * (long)parts.Mantissa;

		if (parts.Exponent >= 0) {
			return value * PowerOfTen(parts.Exponent);
		}

		if (parts.Exponent < -MaxExponent) {
			return value / PowerOfTen(-MaxExponent - parts.Exponent) / 1e308;
		}

		return value / PowerOfTen(-parts.Exponent);
	}

	private static void ReadDigits(string text, ref int position, ref DecimalParts parts) {
		while (position < text.Length) {
			uint digit = (uint)(text[position] - '0');

			if (digit > 9) {
				break;
			}

			// The sum is zero only for a zero digit before any counted digit, so leading zeros
			// advance the position without being counted or touching the mantissa.
			if (parts.DigitCount + digit != 0) {
				parts.DigitCount++;

				if (parts.DigitCount <= MaxDigits) {
					parts.Mantissa = parts.Mantissa * 10u + digit;
				}
			}

			position = position + 1;
		}
	}

	private static int ReadExponent(string text, ref int position) {
		int start = position;

		if (position < text.Length) {
			char marker = text[position];

			if (marker == 'e' || marker == 'E') {
				position = position + 1;

				int sign = ReadSign(text, ref position);

				int digitsStart = position;

				DecimalParts exponent = default;

				ReadDigits(text, ref position, ref exponent);

				// Without exponent digits, as in "5e" or "5e+", the position falls back to the 'e'
				// and no exponent applies.
				if (position > digitsStart) {
					return (int)exponent.Mantissa * sign;
				}
			}
		}

		position = start;

		return 0;
	}

	private static int ReadSign(string text, ref int position) {
		if (position < text.Length) {
			char sign = text[position];

			if (sign == '-') {
				position = position + 1;

				return -1;
			}

			if (sign == '+') {
				position = position + 1;
			}
		}

		return 1;
	}

	private static bool ReadDecimal(string text, ref int position, ref DecimalParts parts) {
		int start = position;

		ReadDigits(text, ref position, ref parts);

		int integerDigits = parts.DigitCount;

		int leadingZeros = 0;

		if (position < text.Length && text[position] == '.') {
			position = position + 1;

			int fractionStart = position;

			ReadDigits(text, ref position, ref parts);

			// Here the count holds only fraction digits, so the difference is the zeros right
			// after the point: "0.0025" gives 4 - 2 = 2.
			if (integerDigits == 0) {
				leadingZeros = position - fractionStart - parts.DigitCount;
			}

			// A lone '.' is not a number, so the position is put back and the method fails.
			if (position - start == 1) {
				position = start;
			}
		}

		int usedDigits = Math.Min((int)parts.DigitCount, MaxDigits);

		// The exponent places the last kept digit: "0.0025" gives -2 - 2 = -4, so 25 / 10^4;
		// "12.5" gives 2 - 3 = -1; 20 integer digits give 20 - 17 = 3.
		if (leadingZeros > 0) {
			parts.Exponent = (short)(-usedDigits - leadingZeros);
		} else {
			parts.Exponent = (short)(integerDigits - usedDigits);
		}

		return !(position == start);
	}

	private static double PowerOfTen(int exponent) {
		if (exponent > 18) {
			return Math.Pow(10d, exponent);
		}

		return PowersOfTen[exponent];
	}

	/// <summary>
	/// DigitCount counts every significant digit seen, Mantissa keeps at most 17 of them, and
	/// Exponent is the power of ten applied to Mantissa.
	/// </summary>
	internal struct DecimalParts {
		public ushort DigitCount;
		public short Exponent;
		public ulong Mantissa;
	}
}
/// <summary>
/// Holds the coordinate points read from comma separated text.
/// </summary>
[PropertyAttribute("coordinates", 0)]
internal sealed class PointCollection : PointSourceBase, ICollection<CoordinatePoint>, IEnumerable<CoordinatePoint>, IEnumerable, ComplexValue {
	private readonly List<CoordinatePoint> points;
	
	internal PointCollection() {
		points = new List<CoordinatePoint>();
	}

	public int Count => points.Count;

	bool ICollection<CoordinatePoint>.IsReadOnly => false;

	bool ComplexValue.IsComposite => true;

	internal CoordinatePoint this[int index] => points[index];

	public void Add(CoordinatePoint item) => points.Add(item);

	public void Clear() => points.Clear();

	public bool Contains(CoordinatePoint item) => points.Contains(item);

	public void CopyTo(CoordinatePoint[] array, int arrayIndex) => points.CopyTo(array, arrayIndex);

	public IEnumerator<CoordinatePoint> GetEnumerator() => points.GetEnumerator();

	public bool Remove(CoordinatePoint item) => points.Remove(item);

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	protected internal override void LoadFromText(string text) {
		base.LoadFromText(text);
		ParsePoints(SourceText);
	}

	private static bool SkipSeparator(string text, ref int position) {
		SkipWhiteSpace(text, ref position);

		if (position < text.Length && text[position] == ',') {
			position = position + 1;

			SkipWhiteSpace(text, ref position);

			return true;
		}

		return false;
	}

	private static void SkipWhiteSpace(string text, ref int position) {
		while (position < text.Length && char.IsWhiteSpace(text[position])) {
			position = position + 1;
		}
	}

	/// <summary>
	/// Values within a point are comma separated and points are split by whitespace: "1,2 3,4,5"
	/// yields a two-value and a three-value point. A malformed point stops parsing and keeps
	/// earlier points; the second number is passed to CoordinatePoint first.
	/// </summary>
	private void ParsePoints(string text) {
		points.Clear();

		int position = 0;

		while (position < text.Length) {
			SkipWhiteSpace(text, ref position);

			if (!NumberParser.TryParseNumber(text, ref position, out double first)) {
				return;
			}

			if (!SkipSeparator(text, ref position)) {
				return;
			}

			if (!NumberParser.TryParseNumber(text, ref position, out double second)) {
				return;
			}

			// A comma followed by no number stays consumed and a two-value point is still added.
			if (SkipSeparator(text, ref position) && NumberParser.TryParseNumber(text, ref position, out double third)) {
				points.Add(new CoordinatePoint(second, first, third));
			} else {
				points.Add(new CoordinatePoint(second, first));
			}
		}
	}
}
