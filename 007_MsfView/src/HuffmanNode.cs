/// <summary>
/// Node of a binary decoding tree: leaves carry a Symbol, inner nodes have Left and Right children.
/// </summary>
internal sealed class HuffmanNode
{
	internal bool IsLeaf;
	internal ushort Symbol;
	internal HuffmanNode Left;
	internal HuffmanNode Right;
	public HuffmanNode()
	{
	}
}
