/*
 * Draws one character as line segments. On first use, LoadTable builds a character-to-bytes table
 * from an embedded resource, and the static field keeps it for later calls. RenderGlyph looks up
 * the character's bytes, using the '?' entry for unknown characters. It walks the bytes as pen
 * commands: some move both points, some set only the end point, and the rest send a segment from
 * left to right to the callback.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

static class GlyphFont
{
	#region method

	internal static void RenderGlyph(char code, GlyphSink drawLine)
	{
		// Loaded once, then shared by every later call.
		if (_table == null)
		{
			var dic = LoadTable();
			_table = dic;
		}
		byte[] array;
		if (_table.ContainsKey(code))
		{
			array = _table[code];
		}
		else
		{
			array = _table['?'];
		}
		// left is the start of the next segment and right is its end.
		GlyphPoint left = GlyphPoint.Empty;
		GlyphPoint right = GlyphPoint.Empty;
		foreach (byte b in array)
		{
			switch (b)
			{
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
					// Bytes 33 to 38 move both points to X 0 to 5.
					left.X = unchecked(b - 33);
					right.X = left.X;
					break;
				case 0x7e:
					left.Y = 0;
					right.Y = left.Y;
					break;
				case 40:
				case 41:
				case 42:
				case 43:
				case 44:
				case 45:
				case 46:
				case 47:
				case 48:
				case 49:
				case 50:
				case 51:
				case 52:
				case 53:
				case 54:
				case 55:
				case 56:
				case 57:
				case 58:
				case 59:
				case 60:
				case 61:
				case 62:
				case 63:
					// Bytes 40 to 63 continue that range: 40 gives X 6 and 63 gives X 29.
					left.X = unchecked(b - 34);
					right.X = left.X;
					break;
				case 161:
				case 162:
				case 163:
				case 164:
				case 165:
				case 166:
				case 167:
				case 168:
				case 169:
				case 170:
				case 171:
				case 172:
				case 173:
				case 174:
				case 175:
				case 176:
				case 177:
				case 178:
				case 179:
				case 180:
				case 181:
				case 182:
				case 183:
				case 184:
				case 185:
				case 186:
				case 187:
				case 188:
				case 189:
				case 190:
				case 191:
					// Bytes 161 to 191 move both points to Y 1 to 31.
					left.Y = unchecked(b - 160);
					right.Y = left.Y;
					break;
				case 96:
				case 97:
				case 98:
				case 99:
				case 100:
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 114:
				case 115:
				case 116:
				case 117:
				case 118:
				case 119:
				case 120:
				case 121:
				case 122:
				case 123:
				case 124:
				case 125:
					// Sets only the end X (0 to 29) without drawing, so the next drawing command
					// can draw a diagonal.
					right.X = unchecked(b - 96);
					break;
				case 64:
				case 65:
				case 66:
				case 67:
				case 68:
				case 69:
				case 70:
				case 71:
				case 72:
				case 73:
				case 74:
				case 75:
				case 76:
				case 77:
				case 78:
				case 79:
				case 80:
				case 81:
				case 82:
				case 83:
				case 84:
				case 85:
				case 86:
				case 87:
				case 88:
				case 89:
				case 90:
				case 91:
					// Bytes 64 to 91 set the end X to 0 to 27, draw, and make the end the new
					// start.
					right.X = unchecked(b - 64);
					drawLine(left, right);
					left = right;
					break;
				case 94:
				case 95:
					// Bytes 94 and 95 give X 28 and 29.
					right.X = unchecked(b - 66);
					drawLine(left, right);
					left = right;
					break;
				case 192:
				case 193:
				case 194:
				case 195:
				case 196:
				case 197:
				case 198:
				case 199:
				case 200:
				case 201:
				case 202:
				case 203:
				case 204:
				case 205:
				case 206:
				case 207:
				case 208:
				case 209:
				case 210:
				case 211:
				case 212:
				case 213:
				case 214:
				case 215:
				case 216:
				case 217:
				case 218:
				case 219:
				case 220:
				case 221:
				case 222:
				case 223:
					// Bytes 192 to 223 set the end Y to 0 to 31 and draw. Any other byte is
					// ignored.
					right.Y = unchecked(b - 192);
					drawLine(left, right);
					left = right;
					break;
			}
		}
	}

	/// <summary>文字の描画データを読み込む</summary>
	static Dictionary<char, byte[]> LoadTable()
	{
		var dic = new Dictionary<char, byte[]>();
		Stream strm = null;
		try
		{
			strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("OpenTKWrapper.Table.misaki_table.bin");
			Encoding enc = Encoding.GetEncoding("shift_jis");
			using (StreamReader reader = new StreamReader(strm, enc))
			{
				// The reader now owns the stream and disposes it, so the finally block disposes it
				// only if creating the reader failed.
				strm = null;
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine();
					// The four hex digits at offset 5 give the code; "0041" becomes 'A'.
					char code = (char)int.Parse(line.Substring(5, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
					// A repeated code replaces the earlier entry.
					dic[code] = enc.GetBytes(line.Substring(10));
				}
			}
		}
		finally
		{
			strm?.Dispose();
		}
		return dic;
	}

	#endregion

	#region delegate

	/// <summary>描画ライン処理</summary>
	internal delegate void GlyphSink(in GlyphPoint f, in GlyphPoint t);

	#endregion

	#region field

	/// <summary>描画データ</summary>
	static Dictionary<char, byte[]> _table;

	#endregion
}
