/*
 * Builds a list of fixed-size BlockHeader arrays from a chunk index table and an origin through a
 * one-use builder; the constructor already places the first empty array of the given size in the
 * list, with a fill count of zero.
 */
using System.Collections.Generic;
using Msf.Base;
using Msf.Geometry;
using Msf.GraphicsView;
using Msf.PointCloud;

partial class RowBlockBuilder
{
	private readonly int blockSize;
	private int filledCount;
	private RowBlockBuilder(in ChunkIndexTable table, in Point3d origin, int size)
	{
		blocks = new List<BlockHeader[]>();
		this.table = table;
		this.origin = origin;
		blockSize = size;
		currentBlock = new BlockHeader[size];
		filledCount = 0;
		blocks.Add(currentBlock);
	}

	internal static List<BlockHeader[]> BuildBlocks(in ChunkIndexTable table, in Point3d origin, out BlockStats stats, int size)
	{
		return new RowBlockBuilder(in table, in origin, size).Build(out stats);
	}
}
