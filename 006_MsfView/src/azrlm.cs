/*
 * Decompresses a DEFLATE-style bit stream: Inflate pulls bytes from an InflateStream in 4096-byte
 * chunks and writes them to the output. InflateStream reads each block header through BitReader,
 * then either copies raw bytes or decodes Huffman symbols into literals and length/distance
 * back-references. Every produced byte is also written to SlidingWindow, which CopyMatch reads
 * back to expand references. Block type, remaining byte count and any unfinished match stay in
 * fields between Read calls, so one block or match can span several calls.
 */
using System;

/// <summary>
/// Growable int array: storage starts at 16 slots and doubles when full, so the 17th Add copies
/// everything into a 32-slot array.
/// </summary>
internal class IntList {
    private int[] items;
    private int count;
    public int Count {
        get {
            return this.count;
        }
    }
    public int this[int index] {
        get {
            return this.items[index];
        }
    }
    public IntList() {
        this.items = new int[16];
    }
    /// <summary>
    /// Returns the index the value was stored at, which is the count before the increment.
    /// </summary>
    public int Add(int value) {
        if (this.count == this.items.Length) {
            int[] grown = new int[this.count * 2];
            System.Array.Copy(this.items, 0, grown, 0, this.count);
            this.items = grown;
        }
        this.items[this.count] = value;
        return this.count++;
    }
    public int[] ToArray() {
        int[] result = new int[this.count];
        System.Array.Copy(this.items, 0, result, 0, this.count);
        return result;
    }
}
/// <summary>
/// Decoding tree node: DecodeSymbol follows Left on a 0 bit and Right on a 1 bit until it reaches a
/// node with IsLeaf set, then returns its Symbol.
/// </summary>
internal sealed class HuffmanNode {
    internal bool IsLeaf;
    internal ushort Symbol;
    internal HuffmanNode Left;
    internal HuffmanNode Right;
}
/// <summary>
/// Zero is the root used for literal/length symbols and One the root used for distances, as
/// ReadBlockData and ReadDistance use them.
/// </summary>
internal sealed class HuffmanTree {
    internal HuffmanNode Zero;
    internal HuffmanNode One;
}
internal sealed class Inflater {
    /// <summary>
    /// Stops when Read returns 0, which happens once the last block has been fully decoded.
    /// </summary>
    public static void Inflate(System.IO.Stream input, System.IO.Stream output) {
        byte[] buffer = new byte[4096];
        Inflater.InflateStream stream = new Inflater.InflateStream(input);
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0) {
            output.Write(buffer, 0, read);
        }
    }
    public sealed class InflateStream {
        private Inflater.BitReader reader;
        private HuffmanTree tree;
        private bool lastBlock;
        /// <summary>
        /// Raw bytes still to copy in a type 5 block; Huffman blocks keep it at 0.
        /// </summary>
        private int remaining;
        private long blockStart;
        private long blockEnd;
        private bool finished;
        /// <summary>
        /// copyLength and copyDistance hold a back-reference that did not fit into the caller's
        /// buffer; the next ReadBlockData finishes it before decoding new symbols.
        /// </summary>
        private int copyLength;
        private bool endOfBlock;
        /// <summary>
        /// Holds the most recent 32769 output bytes; match distances beyond WindowSize are
        /// rejected.
        /// </summary>
        private Inflater.SlidingWindow window = new Inflater.SlidingWindow(32769);
        /// <summary>
        /// -1 means no block is open and Read must parse a header first.
        /// </summary>
        private int blockType = -1;
        private int copyDistance = -1;
        public InflateStream(System.IO.Stream input) {
            this.reader = new Inflater.BitReader(input);
        }
        /// <summary>
        /// Fills buffer until count bytes are produced or the last block ends, returning the number
        /// written; a block that yields 0 bytes is closed by resetting blockType, so the next loop
        /// iteration reads a new header.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count) {
            if (count == 0) {
                return 0;
            }
            if (this.finished) {
                return 0;
            }
            int total = 0;
            while (total < count) {
                while (this.blockType < 0 && !this.finished) {
                    this.finished = !this.ReadBlockHeader();
                }
                if (this.finished) {
                    break;
                }
                int read = this.ReadBlockData(buffer, offset + total, count - total);
                if (read > 0) {
                    total += read;
                } else {
                    this.blockType = -1;
                }
            }
            return total;
        }
        /// <summary>
        /// Returns false only when the previous header had the final-block bit set; otherwise reads
        /// the 1-bit final flag and the 3-bit type and prepares state for that type.
        /// </summary>
        private bool ReadBlockHeader() {
            if (this.lastBlock) {
                return false;
            }
            this.blockStart = this.reader.Position;
            this.lastBlock = this.reader.ReadBits(1) > 0;
            this.blockType = this.reader.ReadBits(3);
            // Type 5 is a raw block: after skipping to a byte boundary, 16 bits XORed with a fixed
            // constant give the number of bytes to copy unchanged.
            if (this.blockType == 5) {
                this.reader.AlignToByte();
                this.remaining = this.reader.ReadBits(16) ^ 52418;
                this.tree = null;
                this.endOfBlock = true;
            } else if (this.blockType == 2) {
                this.remaining = 0;
                this.tree = ay.bgl;
                this.endOfBlock = false;
            } else if (this.blockType == 4) {
                CodePair[] literals;
                CodePair[] distances;
                this.ReadDynamicTables(this.reader, out literals, out distances);
                this.remaining = 0;
                this.tree = ay.e(literals, distances);
                this.endOfBlock = false;
            }
            this.blockEnd = this.reader.Position;
            return true;
        }
        /// <summary>
        /// Returns the bytes written for this block in this call; 0 tells Read the block is
        /// exhausted, because a raw block has no bytes left or the end-of-block symbol was already
        /// seen.
        /// </summary>
        private int ReadBlockData(byte[] buffer, int offset, int count) {
            int start = offset;
            if (this.blockType == 5) {
                if (this.remaining > 0) {
                    int length = Math.Min(count, this.remaining);
                    this.reader.ReadRaw(buffer, offset, length);
                    this.window.WriteBytes(buffer, offset, length);
                    this.remaining -= length;
                    offset += length;
                }
            } else if (!this.endOfBlock) {
                // Finish a match left over from the previous call before any new symbol, so output
                // order matches the stream.
                if (this.copyLength > 0) {
                    this.CopyMatch(buffer, ref offset, ref count);
                }
                while (count > 0) {
                    int symbol = DecodeSymbol(this.reader, this.tree.Zero);
                    // Symbol 256 ends the block; endOfBlock stays set, so the next call returns 0
                    // and Read moves on to the next header.
                    this.endOfBlock = symbol == 256;
                    if (this.endOfBlock) {
                        break;
                    }
                    if (symbol < 256) {
                        buffer[offset++] = (byte)symbol;
                        this.window.WriteByte((byte)symbol);
                        count--;
                    } else if (symbol <= 285) {
                        int length = ReadLength(this.reader, symbol);
                        int distance = ReadDistance(this.reader, this.tree.One);
                        // A distance of 0 or one larger than the window would read bytes that were
                        // never produced, so the stream is treated as corrupt.
                        if (distance < 1 || distance > this.window.WindowSize) {
                            throw new System.IO.InvalidDataException("Invalid match distance.");
                        }
                        this.copyDistance = distance;
                        this.copyLength = length;
                        this.CopyMatch(buffer, ref offset, ref count);
                    }
                }
            }
            this.blockEnd = this.reader.Position;
            return offset - start;
        }
        /// <summary>
        /// Copies up to count bytes of the pending match and leaves the rest in copyLength. When
        /// distance is shorter than length the source overlaps the output, so only the last
        /// distance bytes are fetched and repeated: distance 2, length 5, window ending "ab" writes
        /// "ab", "ab", "a". Each piece also goes to the window, so a later call with the same
        /// distance continues the pattern where it stopped.
        /// </summary>
        private void CopyMatch(byte[] buffer, ref int offset, ref int count) {
            int length = Math.Min(this.copyLength, count);
            byte[] chunk = this.window.CopyLast(this.copyDistance, Math.Min(length, this.copyDistance));
            count -= length;
            this.copyLength -= length;
            while (length > chunk.Length) {
                Array.Copy(chunk, 0, buffer, offset, chunk.Length);
                offset += chunk.Length;
                length -= chunk.Length;
                this.window.WriteBytes(chunk, 0, chunk.Length);
            }
            Array.Copy(chunk, 0, buffer, offset, length);
            offset += length;
            this.window.WriteBytes(chunk, 0, length);
        }
        /// <summary>
        /// Decodes and drops up to count bytes in 1024-byte steps; returns false if the stream
        /// ended first.
        /// </summary>
        public bool Skip(int count) {
            byte[] array = new byte[1024];
            int num;
            while (count > 0 && (num = this.Read(array, 0, Math.Min(1024, count))) > 0) {
                count -= num;
            }
            return count <= 0;
        }
        /// <summary>
        /// Decodes and drops everything up to the end of the last block.
        /// </summary>
        public void Discard() {
            byte[] array = new byte[1024];
            while (this.Read(array, 0, 1024) > 0) {
            }
        }
        /// <summary>
        /// Throws InvalidDataException when a bit leads to a missing child, meaning the bits match
        /// no code in the tree.
        /// </summary>
        private static int DecodeSymbol(Inflater.BitReader reader, HuffmanNode node) {
            while (node != null && !node.IsLeaf) {
                node = reader.ReadBits(1) > 0 ? node.Right : node.Left;
            }
            if (node == null) {
                throw new System.IO.InvalidDataException("Invalid Huffman code.");
            }
            return node.Symbol;
        }
        /// <summary>
        /// The length and extraBits filled in by ay.h are combined here: when extraBits is
        /// positive, that many more bits are read and added to length.
        /// </summary>
        private static int ReadLength(Inflater.BitReader reader, int symbol) {
            int length;
            int extraBits;
            ay.h(symbol, out length, out extraBits);
            if (extraBits > 0) {
                return length + reader.ReadBits(extraBits);
            }
            return length;
        }
        /// <summary>
        /// The decoded distance code indexes ay.bgp and ay.bgq; the second value, when positive, is
        /// the number of further bits read and added to the first.
        /// </summary>
        private static int ReadDistance(Inflater.BitReader reader, HuffmanNode node) {
            int code = DecodeSymbol(reader, node);
            int distance = ay.bgp[code];
            int extraBits = ay.bgq[code];
            if (extraBits > 0) {
                return distance + reader.ReadBits(extraBits);
            }
            return distance;
        }
        /// <summary>
        /// Reads the table header (5-bit literal count + 257, 5-bit distance count + 1, 4-bit count
        /// + 4), then 3-bit lengths stored at the positions listed in ay.bgm; slots not listed stay
        /// 0. A tree built from those lengths then decodes the lengths for both alphabets.
        /// </summary>
        private void ReadDynamicTables(Inflater.BitReader reader, out CodePair[] literals, out CodePair[] distances) {
            int literalCount = reader.ReadBits(5) + 257;
            int distanceCount = reader.ReadBits(5) + 1;
            int codeLengthCount = reader.ReadBits(4) + 4;
            int[] order = ay.bgm;
            int[] codeLengths = new int[19];
            for (int index = 0; index < codeLengthCount; index++) {
                codeLengths[order[index]] = reader.ReadBits(3);
            }
            HuffmanNode codeTree = ay.f(ay.c(codeLengths));
            // Literal and distance lengths are read as one sequence, so a repeat run may cross
            // from one alphabet into the other before the array is split.
            int[] lengths = ReadCodeLengths(reader, codeTree, literalCount + distanceCount);
            literals = new CodePair[literalCount];
            for (int index = 0; index < literalCount; index++) {
                literals[index].Length = lengths[index];
            }
            ay.d(literals);
            distances = new CodePair[distanceCount];
            for (int index = 0; index < distanceCount; index++) {
                distances[index].Length = lengths[index + literalCount];
            }
            ay.d(distances);
        }
        /// <summary>
        /// Symbols below 16 are lengths; 16 repeats the previous length 3 to 6 times, 17 skips 3 to
        /// 10 entries and 18 skips 11 to 138, which stay 0 because the array starts zeroed. Each
        /// branch advances one less than its run because num++ follows: at num 5, symbol 17 with
        /// extra bits 2 covers entries 5 to 9 and leaves num at 10. Runs past count throw
        /// InvalidDataException.
        /// </summary>
        private static int[] ReadCodeLengths(Inflater.BitReader reader, HuffmanNode tree, int count) {
            int[] array = new int[count];
            int num = 0;
            while (num < count) {
                int symbol = DecodeSymbol(reader, tree);
                if (symbol < 16) {
                    array[num] = symbol;
                } else if (symbol == 16) {
                    int repeat = reader.ReadBits(2) + 3;
                    // A repeat at position 0 has no previous length to copy.
                    if (num == 0 || num + repeat > count) {
                        throw new System.IO.InvalidDataException("Invalid code length repeat.");
                    }
                    for (int index = 0; index < repeat; index++) {
                        array[num + index] = array[num - 1];
                    }
                    num += repeat - 1;
                } else if (symbol == 17) {
                    int zeros = reader.ReadBits(3) + 3;
                    if (num + zeros > count) {
                        throw new System.IO.InvalidDataException("Invalid code length repeat.");
                    }
                    num += zeros - 1;
                } else if (symbol == 18) {
                    int zeros = reader.ReadBits(7) + 11;
                    if (num + zeros > count) {
                        throw new System.IO.InvalidDataException("Invalid code length repeat.");
                    }
                    num += zeros - 1;
                }
                num++;
            }
            return array;
        }
    }
    /// <summary>
    /// Reads bits least-significant first, buffering loaded bytes in bitBuffer; bitOffset is the
    /// next unread bit and bitCount the number of bits loaded.
    /// </summary>
    private sealed class BitReader {
        private uint bitBuffer;
        private int bitOffset;
        private int bitCount;
        private System.IO.Stream stream;
        /// <summary>
        /// Counts every bit consumed, including bytes read by ReadRaw and bits dropped by
        /// AlignToByte.
        /// </summary>
        internal long Position;
        internal BitReader(System.IO.Stream input) {
            this.stream = input;
        }
        /// <summary>
        /// Loads whole bytes until enough unread bits are buffered, then masks count bits. With
        /// bitCount 8 and bitOffset 5, a 7-bit read loads one byte (bitCount 16), returns bits 5 to
        /// 11, and compaction shifts by 12, leaving bitCount 4 and bitOffset 0.
        /// </summary>
        internal int ReadBits(int count) {
            this.Position += count;
            for (int num = count - (this.bitCount - this.bitOffset); num > 0; num -= 8) {
                // At end of stream ReadByte returns -1 and the checked cast throws
                // OverflowException.
                this.bitBuffer |= checked((uint)this.stream.ReadByte()) << this.bitCount;
                this.bitCount += 8;
            }
            int result = (int)(this.bitBuffer >> this.bitOffset) & ((1 << count) - 1);
            this.bitOffset += count;
            // When every loaded bit is used the buffer is emptied; otherwise, once a byte or more
            // is consumed, the used bits are shifted out so unread bits start again at bit 0.
            if (this.bitCount == this.bitOffset) {
                this.bitCount = (this.bitOffset = 0);
                this.bitBuffer = 0u;
                return result;
            }
            if (this.bitOffset >= 8) {
                this.bitBuffer >>= this.bitOffset;
                this.bitCount -= this.bitOffset;
                this.bitOffset = 0;
            }
            return result;
        }
        /// <summary>
        /// Drops the unread bits of the current byte so ReadRaw starts on a byte boundary; the
        /// dropped bits still count in Position.
        /// </summary>
        internal void AlignToByte() {
            if (this.bitCount != this.bitOffset) {
                this.Position += this.bitCount - this.bitOffset;
            }
            this.bitCount = (this.bitOffset = 0);
            this.bitBuffer = 0u;
        }
        /// <summary>
        /// Reads count bytes straight from the stream, bypassing the bit buffer, so AlignToByte
        /// must come first; a stream that ends early throws EndOfStreamException.
        /// </summary>
        internal void ReadRaw(byte[] buffer, int offset, int count) {
            while (count > 0) {
                int num = this.stream.Read(buffer, offset, count);
                if (num <= 0) {
                    throw new System.IO.EndOfStreamException();
                }
                this.Position += (long)(num << 3);
                offset += num;
                count -= num;
            }
        }
    }
    /// <summary>
    /// Circular buffer of the latest output bytes; position is where the next byte goes and wraps
    /// to 0 at WindowSize.
    /// </summary>
    private sealed class SlidingWindow {
        private byte[] data;
        private int position;
        internal int WindowSize;
        internal long TotalWritten;
        internal SlidingWindow(int size) {
            this.WindowSize = size;
            this.data = new byte[size];
        }
        internal void WriteByte(byte value) {
            this.data[this.position++] = value;
            if (this.position >= this.WindowSize) {
                this.position = 0;
            }
            this.TotalWritten += 1L;
        }
        /// <summary>
        /// A write at least as large as the window keeps only its last WindowSize bytes. A write
        /// that passes the end is split: with WindowSize 10, position 8 and 5 bytes, 2 go to slots
        /// 8-9, 3 to slots 0-2, and position becomes 3.
        /// </summary>
        internal void WriteBytes(byte[] source, int offset, int count) {
            this.TotalWritten += count;
            if (count >= this.WindowSize) {
                Array.Copy(source, offset + count - this.WindowSize, this.data, 0, this.WindowSize);
                this.position = 0;
                return;
            }
            if (this.position + count > this.WindowSize) {
                int num = this.WindowSize - this.position;
                int length = this.position + count - this.WindowSize;
                Array.Copy(source, offset, this.data, this.position, num);
                Array.Copy(source, offset + num, this.data, 0, length);
                this.position = length;
                return;
            }
            Array.Copy(source, offset, this.data, this.position, count);
            this.position += count;
            if (this.position == this.WindowSize) {
                this.position = 0;
            }
        }
        /// <summary>
        /// Returns length bytes starting distance bytes back from position; length must not exceed
        /// distance, which CopyMatch ensures. If distance reaches before slot 0 the read starts
        /// tail bytes before the end: position 2, distance 5 gives tail 3, reading the last 3 slots
        /// and then slot 0 onward.
        /// </summary>
        internal byte[] CopyLast(int distance, int length) {
            byte[] array = new byte[length];
            if (this.position < distance) {
                int tail = distance - this.position;
                if (tail >= length) {
                    Array.Copy(this.data, this.WindowSize - tail, array, 0, length);
                } else {
                    Array.Copy(this.data, this.WindowSize - tail, array, 0, tail);
                    Array.Copy(this.data, 0, array, tail, length - tail);
                }
            } else {
                Array.Copy(this.data, this.position - distance, array, 0, length);
            }
            return array;
        }
    }
}
