/*
 * Decompresses a Huffman-coded, back-reference stream that is read bit by bit from a Stream.
 * Decompress pulls 4096-byte chunks from an InflateStream. InflateStream reads a block header,
 * then either copies raw stored bytes or decodes literal and match symbols through the trees in a
 * HuffmanTables. BitReader hands out bits least-significant first, and OutputWindow keeps recent
 * output so matches can look back into it. All decoding state lives in fields, so a match or
 * stored block cut short by a full buffer resumes on the next Read.
 */
using System;
using System.IO;
internal sealed class Inflater
{
	/// <summary>
	/// Read returns 0 only when decoding has finished, so this loop copies the whole decoded
	/// stream.
	/// </summary>
	public static void Decompress(Stream source, Stream destination)
	{
		byte[] buffer = new byte[4096];
		InflateStream stream = new InflateStream(source);
		int read;
		while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
		{
			destination.Write(buffer, 0, read);
		}
	}
	public Inflater()
	{
	}
	public sealed class InflateStream
	{
		private const int StoredBlockType = 5;
		private const int FixedBlockType = 2;
		private const int DynamicBlockType = 1;
		private const int EndOfBlockSymbol = 256;
		private BitReader bits;
		private HuffmanTables tables;
		/// <summary>
		/// Set from the first header bit; once that block's header is read, the next header request
		/// ends decoding.
		/// </summary>
		private bool lastBlock;
		private int storedRemaining;
		private long blockStart;
		private long blockEnd;
		private bool finished;
		/// <summary>
		/// copyLength and copyDistance keep the unfinished part of a match when the caller's buffer
		/// filled mid-copy.
		/// </summary>
		private int copyLength;
		/// <summary>
		/// True for stored blocks and after the end symbol, which keeps ReadBlockData out of
		/// Huffman decoding.
		/// </summary>
		private bool endOfBlock;
		private OutputWindow window = new OutputWindow(32769);
		/// <summary>
		/// -1 means no block is open and Read must parse a header first.
		/// </summary>
		private int blockType = -1;
		private int copyDistance = -1;
		public InflateStream(Stream source)
		{
			bits = new BitReader(source);
		}
		public int Read(byte[] buffer, int offset, int count)
		{
			if (count == 0 || finished)
			{
				return 0;
			}
			int total = 0;
			while (total < count)
			{
				// ReadBlockHeader returning false marks the stream finished.
				while (blockType < 0 && !finished)
				{
					finished = !ReadBlockHeader();
				}
				if (finished)
				{
					break;
				}
				int read = ReadBlockData(buffer, offset + total, count - total);
				if (read > 0)
				{
					total += read;
				}
				else
				{
					// Zero bytes means the block is exhausted, so its type is cleared and the next
					// pass reads a new header.
					blockType = -1;
				}
			}
			return total;
		}
		private bool ReadBlockHeader()
		{
			if (lastBlock)
			{
				return false;
			}
			blockStart = bits.Position;
			// One last-block bit then a three-bit type; a type matching no branch yields no data
			// and Read moves to the next header.
			lastBlock = bits.ReadBits(1) > 0;
			blockType = bits.ReadBits(3);
			if (blockType == StoredBlockType)
			{
				// After alignment the 16-bit length empties the bit buffer, so ReadBytes can read
				// the stored bytes straight from the stream.
				bits.AlignToByte();
				storedRemaining = bits.ReadBits(16) ^ 22567;
				tables = null;
				endOfBlock = true;
			}
			else if (blockType == FixedBlockType)
			{
				storedRemaining = 0;
				tables = m.lh;
				endOfBlock = false;
			}
			else if (blockType == DynamicBlockType)
			{
				CodeEntry[] literalCodes;
				CodeEntry[] distanceCodes;
				ReadDynamicTables(bits, out literalCodes, out distanceCodes);
				storedRemaining = 0;
				tables = m.e(literalCodes, distanceCodes);
				endOfBlock = false;
			}
			blockEnd = bits.Position;
			return true;
		}
		/// <summary>
		/// Writes at most count bytes and returns how many; every byte also enters the window for
		/// later matches.
		/// </summary>
		private int ReadBlockData(byte[] buffer, int offset, int count)
		{
			int start = offset;
			if (blockType == StoredBlockType)
			{
				if (storedRemaining > 0)
				{
					int length = Math.Min(count, storedRemaining);
					bits.ReadBytes(buffer, offset, length);
					window.Write(buffer, offset, length);
					storedRemaining -= length;
					count -= length;
					offset += length;
				}
			}
			else if (!endOfBlock)
			{
				// Finish a match left over from the previous call before decoding new symbols.
				if (copyLength > 0)
				{
					CopyMatch(buffer, ref offset, ref count);
				}
				while (count > 0)
				{
					// Below 256 is a literal byte, 256 ends the block, 257 to 285 start a match.
					int symbol = DecodeSymbol(bits, tables.LengthTree);
					endOfBlock = symbol == EndOfBlockSymbol;
					if (endOfBlock)
					{
						break;
					}
					if (symbol < 256)
					{
						buffer[offset++] = (byte)symbol;
						window.WriteByte((byte)symbol);
						count--;
					}
					else if (symbol <= 285)
					{
						int length = DecodeLength(bits, symbol);
						int distance = DecodeDistance(bits, tables.DistanceTree);
						// Distance must be at least 1, within the window and no further back than
						// the bytes produced so far.
						if (distance <= 0 || distance > window.BufferSize || distance > window.TotalWritten)
						{
							throw new InvalidDataException("Invalid match distance.");
						}
						copyDistance = distance;
						copyLength = length;
						CopyMatch(buffer, ref offset, ref count);
					}
				}
			}
			blockEnd = bits.Position;
			return offset - start;
		}
		/// <summary>
		/// When distance is shorter than the length, the source overlaps the output, so only
		/// distance bytes are fetched and repeated: distance 3, length 7 writes 3, 3, then 1.
		/// Anything beyond count stays in copyLength for the next call.
		/// </summary>
		private void CopyMatch(byte[] buffer, ref int offset, ref int count)
		{
			int length = Math.Min(copyLength, count);
			byte[] history = window.CopyFromHistory(copyDistance, Math.Min(length, copyDistance));
			count -= length;
			copyLength -= length;
			while (length > history.Length)
			{
				Array.Copy(history, 0, buffer, offset, history.Length);
				offset += history.Length;
				length -= history.Length;
				window.Write(history, 0, history.Length);
			}
			Array.Copy(history, 0, buffer, offset, length);
			offset += length;
			window.Write(history, 0, length);
		}
		/// <summary>
		/// Returns false if the stream finished before count bytes were decoded.
		/// </summary>
		public bool SkipBytes(int count)
		{
			byte[] buffer = new byte[1024];
			int read;
			while (count > 0 && (read = Read(buffer, 0, Math.Min(1024, count))) > 0)
			{
				count -= read;
			}
			return count <= 0;
		}
		public void Drain()
		{
			byte[] buffer = new byte[1024];
			while (Read(buffer, 0, 1024) > 0)
			{
			}
		}
		/// <summary>
		/// One bit per level, 1 going right and 0 left, until a leaf.
		/// </summary>
		private static int DecodeSymbol(BitReader bits, HuffmanNode node)
		{
			while (node != null && !node.IsLeaf)
			{
				node = bits.ReadBits(1) > 0 ? node.Right : node.Left;
			}
			return node.Symbol;
		}
		/// <summary>
		/// The extra bits read after the symbol are added to the baseLength that m.h supplies.
		/// </summary>
		private static int DecodeLength(BitReader bits, int symbol)
		{
			int baseLength;
			int extraBits;
			m.h(symbol, out baseLength, out extraBits);
			if (extraBits > 0)
			{
				return baseLength + bits.ReadBits(extraBits);
			}
			return baseLength;
		}
		/// <summary>
		/// The symbol indexes the m.ll and m.lm arrays for a base and an extra-bit count.
		/// </summary>
		private static int DecodeDistance(BitReader bits, HuffmanNode tree)
		{
			int symbol = DecodeSymbol(bits, tree);
			int baseDistance = m.ll[symbol];
			int extraBits = m.lm[symbol];
			if (extraBits > 0)
			{
				return baseDistance + bits.ReadBits(extraBits);
			}
			return baseDistance;
		}
		/// <summary>
		/// Counts: 5 bits plus 257 (257 to 288), 5 bits plus 1 (1 to 32), 4 bits plus 4 (4 to 19).
		/// Code-length lengths arrive as 3-bit values in the order m.li gives, and entries not sent
		/// stay 0.
		/// </summary>
		private void ReadDynamicTables(BitReader bits, out CodeEntry[] literalCodes, out CodeEntry[] distanceCodes)
		{
			int literalCount = bits.ReadBits(5) + 257;
			int distanceCount = bits.ReadBits(5) + 1;
			int codeLengthCount = bits.ReadBits(4) + 4;
			int[] order = m.li;
			int[] codeLengthLengths = new int[19];
			for (int i = 0; i < codeLengthCount; i++)
			{
				codeLengthLengths[order[i]] = bits.ReadBits(3);
			}
			HuffmanNode codeLengthTree = m.f(m.c(codeLengthLengths));
			// Both alphabets are decoded as one run, so a repeat can cross from literal into
			// distance entries.
			int[] lengths = ReadCodeLengths(bits, codeLengthTree, literalCount + distanceCount);
			literalCodes = new CodeEntry[literalCount];
			for (int i = 0; i < literalCount; i++)
			{
				// Each entry's Code field receives its decoded length before the array goes to
				// m.d.
				literalCodes[i].Code = lengths[i];
			}
			m.d(literalCodes);
			distanceCodes = new CodeEntry[distanceCount];
			for (int i = 0; i < distanceCount; i++)
			{
				distanceCodes[i].Code = lengths[i + literalCount];
			}
			m.d(distanceCodes);
		}
		/// <summary>
		/// 16 repeats the previous length 3 to 6 times, 17 gives 3 to 10 zeros, 18 gives 11 to 138;
		/// zeros need no store in the fresh array. At index 5, an 18 with extra bits 0 covers 5 to
		/// 15 and leaves index at 16.
		/// </summary>
		private static int[] ReadCodeLengths(BitReader bits, HuffmanNode tree, int count)
		{
			int[] lengths = new int[count];
			int index = 0;
			while (index < count)
			{
				int symbol = DecodeSymbol(bits, tree);
				if (symbol < 16)
				{
					lengths[index] = symbol;
				}
				else if (symbol == 16)
				{
					int repeat = bits.ReadBits(2) + 3;
					if (index == 0 || index + repeat > count)
					{
						throw new InvalidDataException("Invalid code length repeat.");
					}
					for (int i = 0; i < repeat; i++)
					{
						lengths[index + i] = lengths[index - 1];
					}
					index += repeat - 1;
				}
				else if (symbol == 17)
				{
					int zeros = bits.ReadBits(3) + 3;
					if (index + zeros > count)
					{
						throw new InvalidDataException("Invalid code length repeat.");
					}
					index += zeros - 1;
				}
				else if (symbol == 18)
				{
					int zeros = bits.ReadBits(7) + 11;
					if (index + zeros > count)
					{
						throw new InvalidDataException("Invalid code length repeat.");
					}
					index += zeros - 1;
				}
				index++;
			}
			return lengths;
		}
	}
	private sealed class BitReader
	{
		private uint buffer;
		private int consumed;
		private int available;
		private Stream stream;
		internal long Position;
		internal BitReader(Stream stream)
		{
			this.stream = stream;
		}
		/// <summary>
		/// Trace: available 8, consumed 5, ReadBits(5) loads one byte at shift 8 and returns bits 5
		/// to 9. Consumed 10 then shifts out, leaving available 6 and consumed 0. A ReadByte result
		/// of -1 fails the checked cast with OverflowException.
		/// </summary>
		internal int ReadBits(int count)
		{
			Position += count;
			int needed = count - (available - consumed);
			while (needed > 0)
			{
				buffer |= checked((uint)stream.ReadByte()) << available;
				available += 8;
				needed -= 8;
			}
			int value = (int)(buffer >> consumed) & ((1 << count) - 1);
			consumed += count;
			if (available == consumed)
			{
				available = consumed = 0;
				buffer = 0u;
				return value;
			}
			if (consumed >= 8)
			{
				buffer >>= consumed;
				available -= consumed;
				consumed = 0;
			}
			return value;
		}
		internal void AlignToByte()
		{
			if (available != consumed)
			{
				Position += available - consumed;
			}
			available = consumed = 0;
			buffer = 0u;
		}
		/// <summary>
		/// Position grows by eight per byte read.
		/// </summary>
		internal void ReadBytes(byte[] target, int offset, int count)
		{
			while (count > 0)
			{
				int read = stream.Read(target, offset, count);
				if (read <= 0)
				{
					throw new EndOfStreamException();
				}
				Position += read << 3;
				offset += read;
				count -= read;
			}
		}
	}
	private sealed class OutputWindow
	{
		private byte[] data;
		private int position;
		internal int BufferSize;
		internal long TotalWritten;
		internal OutputWindow(int size)
		{
			BufferSize = size;
			data = new byte[size];
		}
		internal void WriteByte(byte value)
		{
			data[position++] = value;
			if (position >= BufferSize)
			{
				position = 0;
			}
			TotalWritten++;
		}
		internal void Write(byte[] source, int offset, int count)
		{
			TotalWritten += count;
			if (count >= BufferSize)
			{
				Array.Copy(source, offset + count - BufferSize, data, 0, BufferSize);
				position = 0;
				return;
			}
			// Split write: BufferSize 10, position 8, count 5 puts two bytes in slots 8 and 9,
			// three in slots 0 to 2, and position becomes 3.
			if (position + count > BufferSize)
			{
				int head = BufferSize - position;
				int tail = position + count - BufferSize;
				Array.Copy(source, offset, data, position, head);
				Array.Copy(source, offset + head, data, 0, tail);
				position = tail;
				return;
			}
			Array.Copy(source, offset, data, position, count);
			position += count;
			if (position == BufferSize)
			{
				position = 0;
			}
		}
		/// <summary>
		/// Starts distance bytes back from position, wrapping past slot 0: position 2, distance 5,
		/// length 4 takes the last three slots and then slot 0.
		/// </summary>
		internal byte[] CopyFromHistory(int distance, int length)
		{
			byte[] result = new byte[length];
			if (position < distance)
			{
				int wrapped = distance - position;
				if (wrapped >= length)
				{
					Array.Copy(data, BufferSize - wrapped, result, 0, length);
					return result;
				}
				Array.Copy(data, BufferSize - wrapped, result, 0, wrapped);
				Array.Copy(data, 0, result, wrapped, length - wrapped);
				return result;
			}
			Array.Copy(data, position - distance, result, 0, length);
			return result;
		}
	}
}
