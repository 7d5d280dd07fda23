internal static partial class NodeReporter
{
    /// <summary>
    /// Opens the archive at path and, if archive.d fails, returns a single message line. Otherwise,
    /// for each block whose Offset differs from SumRows, it appends a line with the column and both
    /// totals, then passes the block to d. The archive is disposed when the method returns.
    /// </summary>
    internal static System.Text.StringBuilder BuildReport(string path)
    {
        System.Text.StringBuilder stringBuilder = new();

        using var archive = new BlockArchive();
        if (!archive.d(path))
        {
            stringBuilder.AppendLine(StringTable.a(33613));
            return stringBuilder;
        }

        foreach (Block block in archive.Nodes)
        {
            long offset = block.Offset;
            if (offset != SumRows(block))
            {
                stringBuilder.AppendLine(StringTable.a(33711) + block.Column + StringTable.a(33562) + block.Offset + StringTable.a(33715) + SumRows(block));
            }

            d(block, stringBuilder);
        }

        return stringBuilder;
    }

    /// <summary>
    /// Returns the block's own Row plus the Row of every descendant. For example, Row 5 with two
    /// leaf children of 3 and 2 gives 10.
    /// </summary>
    private static long SumRows(Block block)
    {
        long num = block.Row;
        for (int i = 0; i < 8; i++)
        {
            Block child = block.GetChild(i);
            if (child != null)
            {
                num += SumRows(block.GetChild(i));
            }
        }

        return num;
    }
}
