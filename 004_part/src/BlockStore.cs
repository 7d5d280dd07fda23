/*
 * Writes block data into a side file at the archive's FilePath with the extension changed to
 * .msfod. OpenWrite must run before WriteBlock; CreateStore does this. The .msfi path is used only
 * to test for existence and to delete. Each block is keyed by its Column: the first write appends
 * a 4-byte column tag and remembers the position after it, and later writes for that column seek
 * back there and overwrite.
 */
using System;
using System.IO;

public class BlockStore : IDisposable
{
    private readonly string dataPath;
    private readonly string infoPath;

    private readonly BlockArchive archive;
    private FileStream wfs;

    /// <summary>
    /// Maps a block's Column to the file position just after its tag. It is held only in memory for
    /// the life of this store.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<long, long> entry = new System.Collections.Generic.Dictionary<long, long>();

    protected BlockArchive Host
    {
        get { return archive; }
    }

    internal BlockStore(BlockArchive info)
    {
        archive = info;
        dataPath = dataStoragePath(info);
        infoPath = dataInfoPath(info);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void DeleteFiles()
    {
        // The stream is closed first so the open data file can be deleted.
        CloseStream();
        File.Delete(dataPath);
        File.Delete(infoPath);
    }

    public void WriteBlock(Block node, byte[] buffer)
    {
        if (entry.ContainsKey(node.Column))
            wfs.Seek(entry[node.Column], SeekOrigin.Begin);
        else
        {
            // e.g. on an empty file the tag takes bytes 0 to 3, entry records 4, and the data
            // follows from there.
            var pos = wfs.Seek(0, SeekOrigin.End);
            wfs.Write(BitConverter.GetBytes(node.Column), 0, sizeof(int));
            entry[node.Column] = wfs.Position; 
        }

        // Always writes RecordSize * Row bytes from the start of buffer, e.g. Row 10 gives 20
        // bytes; buffer must hold at least that many.
        wfs.Write(buffer, 0, UnionCell.RecordSize * node.Row);
    }

    internal void OpenWrite()
    {
        // File.OpenWrite opens or creates without truncating, so bytes left from an earlier run
        // stay past what this store writes.
        wfs = File.OpenWrite(dataPath);
    }

    internal void CloseStream()
    {
        if (wfs != null)
        {
            wfs.Dispose();
            wfs = null;
        }
    }

    /// <summary>
    /// Only the .msfod data file is removed; the .msfi file stays.
    /// </summary>
    internal static void DeleteExisting(BlockArchive info)
    {
        var dataPath = dataStoragePath(info);
        if (File.Exists(dataPath))
            File.Delete(dataPath);
    }

    internal static bool Exists(BlockArchive info)
    {
        var path = dataInfoPath(info);

        return File.Exists(path);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            CloseStream();
        }
    }

    private static string dataStoragePath(BlockArchive info)
    {
        return Path.ChangeExtension(info.FilePath, ".msfod");
    }

    private static string dataInfoPath(BlockArchive info)
    {
        return Path.ChangeExtension(info.FilePath, ".msfi");
    }
}
