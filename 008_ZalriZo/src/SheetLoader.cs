/*
 * Loads a sheet file's metadata from its raw bytes, which are read once into _data and shared by
 * three readers. Read runs ReadBinaryHeader, then ReadHeader, which decodes the same bytes as text
 * and pulls named values from the first lines. ReadFooter then finds a byte pattern and reads a
 * zone number after it. Finally Read rejects a sheet whose X minimum was never set and derives the
 * centre from the extents.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Msf.UI;
using PelbedorMessage = Msf.UI.EMessage;

internal partial class SheetLoader : ExportInfo
{
    private const ushort HeaderVersion = 3;
    private byte[] _data;

    public SheetMetadata Sheet { get; private set; }

    /// <summary>
    /// Each call replaces _data and Sheet, so a loader holds only the most recently read file.
    /// </summary>
    public SheetMetadata Read(string filePath)
    {
        _data = File.ReadAllBytes(
            filePath);

        Sheet = new SheetMetadata()
        {
            FileName = filePath,
        };

        ReadBinaryHeader();
        ReadHeader();
        ReadFooter();

        // MinX starts at double.MaxValue in SheetMetadata, so if it still holds that value, no X
        // extent was supplied.
        if (Sheet.MinX == double.MaxValue)
        {
            throw new MException(PelbedorMessage.InvalidData);
        }

        // Example: MinX 100 and MaxX 300 give CenterX 200.
        Sheet.CenterX = (Sheet.MinX + Sheet.MaxX) / 2;
        Sheet.CenterY = (Sheet.MinY + Sheet.MaxY) / 2;

        return Sheet;
    }

    private void ReadHeader()
    {
        using (MemoryStream ms = new MemoryStream(
            _data))
        using (StreamReader sr = new StreamReader(
            ms, Encoding.GetEncoding(ResourceStrings.GetString(49210))))
        {
            int index = 0;
            // At most 30 lines are examined, so a key that appears later in the file is ignored.
            while (sr.Peek() > -1 && index < 30)
            {
                index++;
                string line = sr.ReadLine();
                double value = 0;
                // Keys are tried in a fixed order and the first match wins, so a line holding two
                // keys sets only the earlier one. A key found without a parsable number falls
                // through to the next key.
                if (TryParseValue(line, ResourceStrings.GetString(49200), ref value))
                {
                    Sheet.ParamA = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(49174), ref value))
                {
                    Sheet.ParamB = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50172), ref value))
                {
                    Sheet.ParamC = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50114), ref value))
                {
                    Sheet.ParamD = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50095), ref value))
                {
                    Sheet.ParamE = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50104), ref value))
                {
                    Sheet.ParamF = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50053), ref value))
                {
                    Sheet.ParamG = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50027), ref value))
                {
                    Sheet.ParamH = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50033), ref value))
                {
                    Sheet.ParamI = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(50007), ref value))
                {
                    Sheet.ParamJ = value;
                }
                else if (TryParseValue(line, ResourceStrings.GetString(49955), ref value))
                {
                    Sheet.ParamK = value;
                }
                else
                {
                    string name;
                    if (TryParseText(line, ResourceStrings.GetString(49934), out name))
                    {
                        Sheet.Label = name;
                    }
                    else if (!TryParseText(line, ResourceStrings.GetString(49922), out name))
                    {
                        TryParseText(line, ResourceStrings.GetString(49947), out name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The key may appear anywhere in the line. The separator, however, is searched from the start
    /// of the line, not after the key, and the number is everything from one character past the
    /// separator's start.
    /// </summary>
    private static bool TryParseValue(string value, string header, ref double result)
    {
        int index = value.IndexOf(header, StringComparison.Ordinal);

        if (index >= 0)
        {
            int num = value.IndexOf(
                ResourceStrings.GetString(49902), StringComparison.Ordinal);

            if (num >= 0)
            {
                // No culture is passed, so the current culture decides the decimal separator,
                // unlike the invariant parsing in RecordFileReader. On failure TryParse sets
                // result to 0, which the caller ignores because false is returned.
                return double.TryParse(
                    value.Substring(num + 1), out result);
            }
        }

        return false;
    }

    /// <summary>
    /// Matches the same way as TryParseValue but returns the raw remainder without trimming. result
    /// is null whenever false is returned.
    /// </summary>
    private static bool TryParseText(string value, string header, out string result)
    {
        int index = value.IndexOf(header, StringComparison.Ordinal);

        if (index >= 0)
        {
            int num = value.IndexOf(
                ResourceStrings.GetString(49902), StringComparison.Ordinal);

            if (num >= 0)
            {
                result = value.Substring(num + 1);
                return true;
            }
        }

        result = null;
        return false;
    }

    private void ReadFooter()
    {
        PatternSearcher searcher = new PatternSearcher(footerTail);

        // Returns the offset of the first match of footerTail in the whole file, or -1.
        int indexT = searcher.Search(_data, 0, _data.Length);
        if (indexT != -1)
        {
            // Reads the double stored 0x30 (48) bytes past the match and rounds it with
            // Math.Round, which rounds halves to even: 32.6 gives 33 and 32.5 gives 32. A match
            // less than 56 bytes before the end makes BitConverter throw. With no match, Zone is
            // left unchanged.
            Sheet.Zone = (int)
                Math.Round(BitConverter.ToDouble(
                    _data, indexT + 0x30));
        }
    }

    private static readonly byte[] footerHeader = new byte[] { 170, 68, 19, 88, 252, 1 };
    private static readonly byte[] footerTail = new byte[] { 170, 68, 18, 28, 101, 0 };

    /// <summary>
    /// Pack = 1 removes padding so the fields sit back to back: 2 + 4 + 12 + 9×8 + 2 + 4 = 96
    /// bytes, which HeaderSize reports through Marshal.SizeOf.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct PackedHeader
    {
        internal readonly ushort Flags;
        internal readonly uint Identifier;
        internal fixed byte Head[12];
        internal readonly double Extent1;
        internal readonly double Extent2;
        internal readonly double Extent3;
        internal readonly double Extent4;
        internal readonly double Extent5;
        internal readonly double Extent6;
        internal readonly double Extent7;
        internal readonly double Extent8;
        internal readonly double Extent9;
        internal readonly ushort Code;
        internal fixed byte Tail[4];
        internal static readonly int HeaderSize = Marshal.SizeOf(typeof(PackedHeader));
    }
}
