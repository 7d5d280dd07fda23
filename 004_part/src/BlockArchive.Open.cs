using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Opening an archive written by PointCloudFileWriter. Node ids number the octree level by level
/// (children of n are 8n+1 … 8n+8), so the tree is rebuilt from the ids alone.
/// </summary>
public partial class BlockArchive
{
    private readonly Dictionary<long, BoundingBox> nodeBounds = new Dictionary<long, BoundingBox>();
    private BoundingBox bounds;

    static BlockArchive()
    {
        magic = Encoding.ASCII.GetBytes("MSFO");
        // Three floats per point: X, Y, Z relative to the block's bounds minimum.
        HeaderPadding = 3 * sizeof(float);
    }

    /// <summary>Bounds of all points of the archive.</summary>
    internal Msf.Geometry.Box3 bc => new Msf.Geometry.Box3(bounds.MinX, bounds.MinY, bounds.MinZ, bounds.MaxX, bounds.MaxY, bounds.MaxZ);

    /// <summary>Tight bounds of the points of the node and its subtree.</summary>
    internal BoundingBox GetBounds(Block node)
    {
        return nodeBounds[node.Column];
    }

    internal static int DepthOf(long id)
    {
        int depth = 0;
        for (; id > 0; id = (id - 1) / 8)
            depth++;
        return depth;
    }

    /// <summary>Opens the archive at path; false when it is missing or is no archive of this version.</summary>
    internal bool d(string path)
    {
        Close();
        if (!File.Exists(path))
            return false;
        stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        Reader = new BinaryReader(stream);
        if (stream.Length < HeaderBlockSize + sizeof(long) || !Reader.ReadBytes(magic.Length).SequenceEqual(magic) || Reader.ReadInt32() != MajorVersion)
        {
            Close();
            return false;
        }
        IsCompressed = Reader.ReadInt32() != NoFlags;
        DataOffset = HeaderBlockSize;
        stream.Seek(-sizeof(long), SeekOrigin.End);
        stream.Seek(Reader.ReadInt64(), SeekOrigin.Begin);
        RecordCount = (int) Reader.ReadInt64();
        Zoom = Reader.ReadDouble();
        Reader.ReadDouble();
        Reader.ReadDouble();
        Reader.ReadDouble();
        bounds = BoundingBox.Read(Reader);
        Progress = Reader.ReadDouble();
        clouds = PointCloudReader.ReadFields(Reader, out int recordSize);
        BlockSize = HeaderPadding + recordSize;
        long[] levels = new long[Reader.ReadInt32()];
        for (int i = 0; i < levels.Length; i++)
            levels[i] = Reader.ReadInt64();
        Offsets = levels;
        MinDepth = levels.Length;
        Revision = ChunkCount = Reader.ReadInt32();
        nodeIndex = new NodeIndex(this);
        nodeBounds.Clear();
        for (int i = 0; i < ChunkCount; i++)
        {
            Block node = new Block(Reader.ReadInt32(), Reader.ReadInt32(), Reader.ReadInt64(), Reader.ReadInt64());
            nodeBounds[node.Column] = BoundingBox.Read(Reader);
            if (node.Column > 0)
            {
                node.Parent = nodeIndex.GetById((node.Column - 1) / 8);
                node.Parent.AddChild(node);
            }
            nodeIndex.Add(node);
        }
        Created = new System.DateTime(Reader.ReadInt64());
        Modified = new System.DateTime(Reader.ReadInt64());
        dataInfoOffset = stream.Position;
        processOfComment();
        FilePath = path;
        IsOpen = true;
        return true;
    }
}
