/// <summary>
/// Holds two integers, Length and Code, for one symbol of a Huffman alphabet.
/// </summary>
internal struct CodeEntry
{
	public int Length;
	public int Code;
}
