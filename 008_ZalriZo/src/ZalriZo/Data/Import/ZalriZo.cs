/*
 * Finds zip entries by name suffix and loads sheet metadata for a data file.
 * ParameterFileLoader.Load first reads a companion file, located by changing the data file's
 * extension, into the shared buffer. It finds a checksum and a zone there by searching for fixed
 * byte patterns. It then replaces the buffer with the data file itself, and ReadBounds and
 * ReadParameters read from that. The order matters because each reader works on whatever the
 * buffer holds at that moment.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using C1.C1Zip;

namespace ZalriZo.Data.Import
{
    /// <summary>
    /// 拡張メソッド
    /// </summary>
    public static class ZipFile
    {
        /// <summary>
        /// 拡張子を指定して、ファイル内のエントリを取得する
        /// </summary>
        /// <param name="file">Zipファイル</param>
        /// <param name="extension">ファイルの拡張子（.in, .out, .xxxなどと記述）</param>
        /// <returns>エントリ</returns>
        public static C1ZipEntry EntryByExtension(this C1ZipFile file, string extension)
        {
            foreach (C1ZipEntry entry in file.Entries)
            {
                // The name's end is compared in any case, so an extension of several parts
                // (".calibrations.yaml") or in lower case matches too.
                if (entry.FileName.EndsWith(extension, StringComparison.OrdinalIgnoreCase)) return entry;
            }
            // Reached when no entry name ends with the extension, so callers must check for null.
            return null;
        }

        /// <summary>
        /// 拡張子を指定して、ファイル内のバイト配列を取得する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="extension">ファイルの拡張子（.in, .out, .xxxなどと記述）</param>
        /// <returns>バイト配列</returns>
        public static byte[] ReadAllBytes(string filePath, string extension)
        {
            using (C1ZipFile file = new C1ZipFile(filePath))
            {
                C1ZipEntry entry = EntryByExtension(file, extension);
                if (entry != null)
                {
                    using (Stream reader = entry.OpenReader())
                    {
                        // The array is sized from the entry's Length and filled in a loop, because
                        // Read may return fewer bytes than requested. If the stream ends early,
                        // the remaining bytes stay zero.
                        byte[] bytes = new byte[reader.Length];
                        int offset = 0;
                        while (offset < bytes.Length)
                        {
                            int read = reader.Read(bytes, offset, bytes.Length - offset);
                            if (read <= 0) break;
                            offset += read;
                        }
                        return bytes;
                    }
                }
            }

            // Returns null only when no entry matches. A matching empty entry gives a zero-length
            // array instead.
            return null;
        }
    }
}

internal partial class ParameterFileLoader : ExportInfo
{
    /// <summary>
    /// Pack = 1 removes padding, so the fields lie back to back: 2+2+2+30+2+4+8+8+4+42+4+21+1+1 =
    /// 131 bytes, which is the value StructSize gets from Marshal.SizeOf.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct FileHeader
    {
        internal readonly short Signature;

        internal readonly short Version;

        internal readonly short HeaderSize;

        internal fixed byte ReservedA[30];

        internal readonly short Flags;

        internal fixed byte ReservedB[4];

        internal readonly long Timestamp;

        internal readonly long FileSize;

        internal readonly int RecordTotal;

        internal fixed byte ReservedC[42];

        internal readonly uint Crc;

        internal fixed byte ReservedD[21];

        internal byte ModeByte;

        internal byte FlagByte;

        internal static readonly int StructSize = Marshal.SizeOf(typeof(FileHeader));
    }

    private const ushort NoChecksum = 0;

    /// <summary>
    /// Six-byte sequences searched for in the companion file. ZonePattern and ChecksumPattern
    /// differ only in their fifth byte.
    /// </summary>
    private static readonly byte[] HeaderPattern = new byte[6]
    {
        170,
        85,
        1,
        88,
        135,
        0
    };

    private static readonly byte[] ZonePattern = new byte[6]
    {
        170,
        68,
        18,
        28,
        101,
        0
    };

    private static readonly byte[] ChecksumPattern = new byte[6]
    {
        170,
        68,
        18,
        28,
        140,
        0
    };

    private byte[] buffer;

    /// <summary>
    /// Read from the companion file. It stays 0 when the pattern is absent, because ReadChecksum
    /// assigns it only on a match.
    /// </summary>
    private ushort checksum;

    private SheetMetadata result;

    public SheetMetadata Result
    {
        get { return result; }
        private set { result = value; }
    }

    public SheetMetadata Load(string filePath)
    {
        // Without the companion file, Load throws MException(5) before reading anything.
        string companionPath = System.IO.Path.ChangeExtension(filePath, ResourceStrings.Get(49184));
        if (!File.Exists(companionPath))
        {
            throw new Msf.UI.MException(5);
        }
        buffer = System.IO.File.ReadAllBytes(companionPath);
        this.ReadChecksum();
        int zone = this.ReadZone();
        // The buffer is replaced here, so ReadChecksum and ReadZone must run before this line.
        buffer = System.IO.File.ReadAllBytes(filePath);
        Result = new SheetMetadata
        {
            FileName = filePath,
            Zone = zone
        };
        ReadBounds();
        ReadParameters();
        // MinX still at double.MaxValue means no bounds were set, and Load throws. Otherwise each
        // centre is a midpoint: MinX 10 and MaxX 30 give CenterX 20.
        if (Result.MinX == double.MaxValue)
        {
            throw new Msf.UI.MException(1);
        }
        Result.CenterX = (Result.MinX + Result.MaxX) / 2.0;
        Result.CenterY = (Result.MinY + Result.MaxY) / 2.0;
        return Result;
    }

    private void ReadParameters()
    {
        MemoryStream memoryStream = null;
        try
        {
            // memoryStream is set to null once the StreamReader owns it. The finally block
            // therefore disposes the stream only if the reader's constructor threw.
            memoryStream = new MemoryStream(buffer);
            using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding(ResourceStrings.Get(49210))))
            {
                memoryStream = null;
                int lineCount = 0;
                // Only the first 40 lines are scanned; keys that appear later are ignored.
                while (streamReader.Peek() > -1 && lineCount < 40)
                {
                    lineCount++;
                    string line = streamReader.ReadLine();
                    double value = 0.0;
                    // The keys are tested in order and the first match wins, so a line containing
                    // two keys sets only the earlier property.
                    if (TryReadNumber(line, ResourceStrings.Get(49200), ref value))
                    {
                        Result.ParamA = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(49174), ref value))
                    {
                        Result.ParamB = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50172), ref value))
                    {
                        Result.ParamC = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50114), ref value))
                    {
                        Result.ParamD = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50095), ref value))
                    {
                        Result.ParamE = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50104), ref value))
                    {
                        Result.ParamF = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50053), ref value))
                    {
                        Result.ParamG = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50027), ref value))
                    {
                        Result.ParamH = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50033), ref value))
                    {
                        Result.ParamI = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(50007), ref value))
                    {
                        Result.ParamJ = value;
                    }
                    else if (TryReadNumber(line, ResourceStrings.Get(49955), ref value))
                    {
                        Result.ParamK = value;
                    }
                    else if (TryReadText(line, ResourceStrings.Get(49934), out string text))
                    {
                        Result.Label = text;
                    }
                    else if (!TryReadText(line, ResourceStrings.Get(49922), out text))
                    {
                        TryReadText(line, ResourceStrings.Get(49947), out text);
                    }
                }
            }
        }
        finally
        {
            memoryStream?.Dispose();
        }
    }

    private static bool TryReadNumber(string line, string key, ref double value)
    {
        // The key is matched case-sensitively. The separator is then searched from the start of
        // the line, not from the key. Everything after its first occurrence is parsed with
        // double.TryParse in the current culture.
        int keyIndex = line.IndexOf(key, StringComparison.Ordinal);
        if (keyIndex >= 0)
        {
            int separatorIndex = line.IndexOf(ResourceStrings.Get(49902), StringComparison.Ordinal);
            if (separatorIndex >= 0)
            {
                return double.TryParse(line.Substring(separatorIndex + 1), out value);
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same lookup as TryReadNumber but returns the raw, untrimmed text after the
    /// separator. value is null when there is no match.
    /// </summary>
    private static bool TryReadText(string line, string key, out string value)
    {
        int keyIndex = line.IndexOf(key, StringComparison.Ordinal);
        if (keyIndex >= 0)
        {
            int separatorIndex = line.IndexOf(ResourceStrings.Get(49902), StringComparison.Ordinal);
            if (separatorIndex >= 0)
            {
                value = line.Substring(separatorIndex + 1);
                return true;
            }
        }

        value = null;
        return false;
    }

    private void ReadChecksum()
    {
        PatternSearcher searcher = new PatternSearcher(ChecksumPattern);
        int index = searcher.Search(buffer, 0, buffer.Length);
        if (index != -1)
        {
            // The ushort lies 14 bytes past the start of the pattern and is read in the machine's
            // byte order.
            checksum = BitConverter.ToUInt16(buffer, index + 14);
        }
    }

    private int ReadZone()
    {
        PatternSearcher searcher = new PatternSearcher(ZonePattern);
        int index = searcher.Search(buffer, 0, buffer.Length);
        if (index != -1)
        {
            // A double stored 48 bytes past the start of the pattern, rounded to the nearest
            // integer. Without the pattern, -18 is returned.
            return (int)Math.Round(BitConverter.ToDouble(buffer, index + 48));
        }

        return -18;
    }

    /// <summary>
    /// Sums buffer bytes from start up to start+length and returns the low 16 bits of the sum, high
    /// byte first. For example, 200 and 100 sum to 300 = 0x012C, giving {1, 44}; bits above 16 are
    /// dropped.
    /// </summary>
    private byte[] ComputeChecksum(int start, int length)
    {
        int sum = 0;
        for (int i = start; i < start + length; i++)
        {
            sum += buffer[i];
        }

        return new byte[2]
        {
            (byte)((sum & 0xFF00) / 256),
            (byte)(sum & 0xFF)
        };
    }
}
