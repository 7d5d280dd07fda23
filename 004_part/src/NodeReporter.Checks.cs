using System.Text;

internal static partial class NodeReporter
{
    /// <summary>
    /// Checks the archive as a whole: its record count against the points of the root's subtree.
    /// Empty when they agree, or when the archive cannot be opened (the full report says so).
    /// </summary>
    internal static StringBuilder BuildSummary(string path)
    {
        StringBuilder stringBuilder = new();
        using var archive = new BlockArchive();
        if (archive.d(path) && archive.ChunkCount > 0)
        {
            Block root = archive.GetNode(0);
            if (archive.RecordCount != SumRows(root))
                stringBuilder.AppendLine(StringTable.a(33711) + root.Column + StringTable.a(33562) + archive.RecordCount + StringTable.a(33715) + SumRows(root));
        }
        return stringBuilder;
    }

    /// <summary>Lists the children of the block that do not point back to it as their parent.</summary>
    private static void d(Block block, StringBuilder stringBuilder)
    {
        for (int i = 0; i < 8; i++)
        {
            Block child = block.GetChild(i);
            if (child != null && child.Parent != block)
                stringBuilder.AppendLine(StringTable.a(33711) + child.Column + StringTable.a(33562) + block.Column);
        }
    }
}
