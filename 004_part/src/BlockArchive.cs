/*
 * Keeps the state of one open archive file: the stream with its BinaryReader and BinaryWriter, the
 * parsed entries, a node index, a string metadata dictionary and header values such as counts,
 * offsets, dates and revision. Most header properties are public to read but set only inside the
 * class or assembly. Blocks are read from the shared stream by seeking to an absolute position.
 * CreateStore hands out a BlockStore that writes to a side file derived from FilePath. Close
 * releases reader, writer and stream and resets part of the header; Dispose runs Close only the
 * first time.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;

public partial class BlockArchive : IDisposable
{
    public const int MajorVersion = 3;
    public const int HeaderBlockSize = 16;
    public const int MaxBlockCount = 65536;
    public const int DefaultDepth = 8;
    public const int NoFlags = 0;
    public const int MaxNameLength = 32;

    /// <summary>
    /// Block.GetByteOffset uses this as the padding per row, multiplied by Row.
    /// </summary>
    public static readonly int HeaderPadding;
    private static readonly byte[] magic;

    private static int s_points;

    private System.IO.FileStream stream;

    private List<PointField> clouds;
    private NodeIndex nodeIndex;
    private System.Collections.Generic.Dictionary<string, string> _comments;

    private long dataOffset = 0;
    private long dataInfoOffset = 0;

    private bool disposedValue = false;
    private bool isOpen = false;
    private string path;
    private int chunkCount;
    private int recordCount;

    private bool isCompressed = false;

    private long vertexPointer;
    private DateTime created;
    private DateTime modified;
    private double progress;
    private double zoom;
    private IReadOnlyList<long> offsets;

    private int minDepth;
    private int blockSize;

    private int revision;

    private BinaryReader reader;
    private BinaryWriter writer;

    public bool IsOpen {
        get { return isOpen; }
        private set { this.isOpen = value; }
    }

    /// <summary>
    /// Get File path
    /// </summary>
    public string FilePath {
        get { return path; }
        private set { this.path = value; }
    }
    public int ChunkCount {
        get { return chunkCount; }
        private set { this.chunkCount = value; }
    }

    public int RecordCount {
        get { return recordCount; }
        private set { this.recordCount = value; }
    }

    public bool IsCompressed {
        get { return this.isCompressed; }
        private set { this.isCompressed = value; }
    }

    /// <summary>
    /// Backed by vertexPointer, so Close resetting DataOffset clears that field.
    /// </summary>
    public long DataOffset
    {
        get { return vertexPointer; }
        internal set { vertexPointer = value; }
    }

    public DateTime Created
    {
        get { return created; }
        internal set { this.created = value; }
    }

    public DateTime Modified
    {
        get { return modified; }
        internal set { this.modified = value; }
    }

    public double Progress
    {
        get { return progress; }
        internal set { this.progress = value; }
    }

    public double Zoom {
        get { return zoom; }
        internal set { this.zoom = value; }
    }

    public IReadOnlyList<long> Offsets
    {
        get { return this.offsets; }
        internal set { this.offsets = value; }
    }

    public int MinDepth
    {
        get => minDepth;
        private set => minDepth = value;
    }

    public int BlockSize
    {
        get => blockSize;
        private set => blockSize = value;
    }

    /// <summary>
    /// A read-only view over the live list, so later changes to the entries show through it.
    /// </summary>
    public IReadOnlyList<PointField> Entries => clouds.AsReadOnly();
    
    public int Revision
    {
        get => revision;
        internal set => revision = value;
    }

    public IReadOnlyCollection<Block> Nodes => nodeIndex.Nodes;

    public IReadOnlyDictionary<string, string> Metadata => _comments;

    internal ConversionOptions Options
    {
        get => options;
        private set => options = value;
    }

    internal BinaryReader Reader
    {
        get => reader;
        private set => reader = value;
    }

    internal BinaryWriter Writer
    {
        get => writer;
        private set => writer = value;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clone gives each caller its own array, so writing into the result leaves the shared
    /// signature bytes unchanged.
    /// </summary>
    public static byte[] GetMagic()
    {
        return (byte[])magic.Clone();
    }
    
    /// <summary>
    /// Only the .msfi info file next to FilePath is checked, not the .msfod data file.
    /// </summary>
    public bool HasStorageFile()
    {
        return BlockStore.Exists(this);
    }

    public void Close()
    {
        // Reader and writer are disposed before the stream they wrap. Each is set to null, so a
        // second Close skips them.
        IsOpen = false;
        if (Reader != null)
        {
            Reader.Dispose();
            Reader = null;
        }

        if (Writer != null)
        {
            Writer.Dispose();
            Writer = null;
        }
        
        if (stream != null)
        {
            stream.Dispose();
            stream = null;
        }

        // Path, chunk count, DataOffset, Revision and entries are reset here; record count, dates
        // and the other header values keep their last contents.
        FilePath = string.Empty;
        ChunkCount = 0;

        this.DataOffset = 0;
        this.Revision = 0;
        clouds?.Clear();
    }

    public PointField FindEntry(string name)
    {
        // Returns the first entry whose name matches exactly, or null when none does.
        return clouds.Find(q => q.Name == name);
    }

    public Block GetNode(long id)
    {
        return nodeIndex.GetById(id);
    }

    public void ReadBlock(Block node, byte[] buffer, int offset)
    {
        // Seeks to the absolute position held in the block's ByteLength, then reads BlockSize
        // times Row bytes into buffer starting at offset.
        stream.Seek(node.ByteLength, SeekOrigin.Begin);
        stream.Read(buffer, offset, this.BlockSize * node.Row);
    }

    public bool Matches(NodeVisitor visitor, object cookie = null)
    {
        // For a compressed archive every node is visited flat at depth 0. The result is true only
        // if no visitor call returns zero, and All stops at the first zero.
        if (this.IsCompressed)
            return nodeIndex.Nodes.All(q => (int)visitor(this, q, 0, cookie) != 0);
        // Otherwise the walk starts from the first node at depth 0; First throws if the index
        // holds no nodes.
        return nodeIndex.VisitAll(visitor, cookie, nodeIndex.Nodes.First(), 0);
    }

    public void ResetOptions()
    {
        this.Options = new ConversionOptions();
    }

    public void SetOptions(ConversionOptions value)
    {
        this.Options = value;
    }

    public BlockStore CreateStore()
    {
        // The data file is already open for writing when the store is returned, so the caller must
        // dispose the store to close it.
        var store = new BlockStore(this);
        store.OpenWrite();

        return store;
    }

    public static System.Text.StringBuilder CreateBuilder(string path)
    {
        // The full report is built only when the summary comes back empty.
        var sb = NodeReporter.BuildSummary(path);
        if (sb.Length == 0)
            sb = NodeReporter.BuildReport(path);
        return sb;
    }

    protected virtual void Dispose(bool disposing)
    {
        // disposedValue makes every later Dispose do nothing. With disposing false, nothing is
        // released and only the flag is set.
        if (!disposedValue)
        {
            if (disposing)
            {
                Close();
            }

            disposedValue = true;
        }
    }

    private void processOfComment()
    {
        // Layout at dataInfoOffset: an Int32 count, then that many key and value pairs in
        // BinaryReader's length-prefixed string format. A repeated key keeps the later value, and
        // a count of zero or less gives an empty dictionary.
        stream.Seek(dataInfoOffset, SeekOrigin.Begin);

        int total = Reader.ReadInt32();
        _comments = new System.Collections.Generic.Dictionary<string, string>();
        for (int cycle = 0; cycle < total; cycle++)
            _comments[Reader.ReadString()] = Reader.ReadString();
    }
    
    /// <summary>
    /// Starts from defaults, so Options is non-null unless SetOptions is given null.
    /// </summary>
    private ConversionOptions options = new ConversionOptions();
}
