/*
 * Wraps MsfLib.dll for E57 point files. ReadFieldFeatures collects the extra per-point fields that
 * the native side reports through a callback. ToIndex and FromIndex translate between
 * MsfPointCloud.MPcAddFieldDataType and the integer codes 0 to 9 used at the native boundary. The
 * native write entry points work through raw byte pointers. The class also has a text marker probe
 * and a timed regex strip.
 */
using Msf.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;

internal class E57Reader
{
    /// <summary>
    /// The native code calls this once per field with a UTF-16 name and a type code from 0 to 9.
    /// </summary>
    private delegate void FieldCallback([MarshalAs(UnmanagedType.LPWStr)] string name, int type);

    private delegate int ProgressCallback(long done, long total);

    [SuppressUnmanagedCodeSecurity]
    private static class SafeNativeMethods
    {
        private const string MsfContoursDllName = "MsfLib.dll";

        /// <summary>
        /// The result is marshaled as a one-byte bool rather than the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("MsfLib.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool GetE57AddFieldFeatures(string filePath, FieldCallback callBack);

        /// <summary>
        /// The pointer parameter means callers need an unsafe context and must keep the buffer
        /// pinned during the call.
        /// </summary>
        [DllImport("MsfLib.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern unsafe bool StartWritingE57Points(string filePath, string addFields, byte* addFieldsMinMax);

        [DllImport("MsfLib.dll")]
        internal static extern unsafe void AddE57Points(byte* buffer);

        [DllImport("MsfLib.dll")]
        internal static extern void EndWritingE57Points();
    }

    internal static PointField[] ReadFieldFeatures(string path)
    {
        List<PointField> fields = new List<PointField>();
        // The lambda adds one PointField per callback. On a false result the partly filled list is
        // thrown away and null is returned, so callers must check for null. A type code outside 0
        // to 9 throws from inside the callback.
        if (!SafeNativeMethods.GetE57AddFieldFeatures(path, (name, type) => fields.Add(new PointField(name, FromIndex(type)))))
        {
            return null;
        }

        return fields.ToArray();
    }

    /// <summary>
    /// Only forwards to EndWritingE57Points; no managed state is touched.
    /// </summary>
    internal static void FinishWriting()
    {
        SafeNativeMethods.EndWritingE57Points();
    }

    /// <summary>
    /// Inverse of FromIndex, and the two tables must stay in step. For example, UInt16 maps to 5,
    /// and FromIndex(5) gives UInt16 back.
    /// </summary>
    internal static int ToIndex(MsfPointCloud.MPcAddFieldDataType dataType)
    {
        return dataType switch
        {
            MsfPointCloud.MPcAddFieldDataType.Int8 => 0,
            MsfPointCloud.MPcAddFieldDataType.Int16 => 1,
            MsfPointCloud.MPcAddFieldDataType.Int32 => 2,
            MsfPointCloud.MPcAddFieldDataType.Int64 => 3,
            MsfPointCloud.MPcAddFieldDataType.UInt8 => 4,
            MsfPointCloud.MPcAddFieldDataType.UInt16 => 5,
            MsfPointCloud.MPcAddFieldDataType.UInt32 => 6,
            MsfPointCloud.MPcAddFieldDataType.UInt64 => 7,
            MsfPointCloud.MPcAddFieldDataType.Float => 8,
            MsfPointCloud.MPcAddFieldDataType.Double => 9,
            _ => throw new ArgumentOutOfRangeException(StringTable.a(33021)),
        };
    }

    private static MsfPointCloud.MPcAddFieldDataType FromIndex(int index)
    {
        return index switch
        {
            0 => MsfPointCloud.MPcAddFieldDataType.Int8,
            1 => MsfPointCloud.MPcAddFieldDataType.Int16,
            2 => MsfPointCloud.MPcAddFieldDataType.Int32,
            3 => MsfPointCloud.MPcAddFieldDataType.Int64,
            4 => MsfPointCloud.MPcAddFieldDataType.UInt8,
            5 => MsfPointCloud.MPcAddFieldDataType.UInt16,
            6 => MsfPointCloud.MPcAddFieldDataType.UInt32,
            7 => MsfPointCloud.MPcAddFieldDataType.UInt64,
            8 => MsfPointCloud.MPcAddFieldDataType.Float,
            9 => MsfPointCloud.MPcAddFieldDataType.Double,
            _ => throw new ArgumentOutOfRangeException(StringTable.a(33021)),
        };
    }

    /// <summary>
    /// Reads at most the first 500 characters. If the file is shorter, the unread slots stay '\0'.
    /// Only the file text is uppercased before the search, not the marker. Any failure inside the
    /// try, such as a missing file, is rethrown as MException(1).
    /// </summary>
    private static bool ContainsMarker(string path)
    {
        try
        {
            using StreamReader streamReader = File.OpenText(path);
            char[] array = new char[500];
            streamReader.ReadBlock(array, 0, 500);
            if (new string(array).ToUpperInvariant().Contains(StringTable.a(33010)))
            {
                return true;
            }
        }
        catch (Exception)
        {
            throw new MException(1);
        }

        return false;
    }

    internal static string StripPattern(string text)
    {
        try
        {
            // Removes every match. The 1.5 second timeout bounds slow matches, and on timeout the
            // input is returned unchanged.
            return Regex.Replace(text, StringTable.a(32971), string.Empty, RegexOptions.None, TimeSpan.FromSeconds(1.5));
        }
        catch (RegexMatchTimeoutException)
        {
            return text;
        }
    }
}
