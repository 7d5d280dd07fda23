/// <summary>
/// Holds the literal/length tree and the distance tree used to decode one block.
/// </summary>
internal sealed class HuffmanTables
{
	internal HuffmanNode LengthTree;
	internal HuffmanNode DistanceTree;
	public HuffmanTables()
	{
	}
}
