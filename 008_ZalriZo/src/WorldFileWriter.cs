/*
 * Writes a small text file of fixed resource lines, two of which carry a formatted elevation and a
 * distance unit.
 */
using System.Collections.Generic;
using System.IO;

internal sealed partial class WorldFileWriter
{
    private const long DownsampleStep = 2000000;
    private readonly List<long> _bufferTimestamp;
    private long _savedTimestamp;

    internal static void WriteWorldFile(string filePath, double elevation, double distUnitSt)
    {
        // Both numbers are formatted before the file is opened, so a formatting failure leaves any
        // existing file untouched.
        string sElevation = TextFormatter.Format(elevation);
        string sDistUnitSt = TextFormatter.Format(distUnitSt);

        // A StreamWriter given only a path creates or truncates the file and writes UTF-8 without
        // a byte-order mark.
        using (StreamWriter w = new StreamWriter(filePath))
        {
            w.WriteLine(ResourceStrings.GetString(49789));
            w.WriteLine(ResourceStrings.GetString(49748));
            w.WriteLine(ResourceStrings.GetString(56872));
            w.WriteLine(ResourceStrings.GetString(56892));
            w.WriteLine(ResourceStrings.GetString(56832));
            w.WriteLine(ResourceStrings.GetString(55791));
            // The elevation and distance unit are each placed between a resource prefix and suffix
            // on their own line, the seventh and eighth of fourteen lines written in this fixed
            // order.
            w.WriteLine(string.Concat(ResourceStrings.GetString(55781), sElevation, ResourceStrings.GetString(55799)));
            w.WriteLine(string.Concat(ResourceStrings.GetString(55752), sDistUnitSt, ResourceStrings.GetString(55773)));
            w.WriteLine(ResourceStrings.GetString(55761));
            w.WriteLine(ResourceStrings.GetString(55739));
            w.WriteLine(ResourceStrings.GetString(55688));
            w.WriteLine(ResourceStrings.GetString(55699));
            w.WriteLine(ResourceStrings.GetString(55654));
            w.WriteLine(ResourceStrings.GetString(56913));
        }
    }
}
