// Stand-in for CopyEncoder's partners of the Unity.IO.Compression library (written here, not
// the library's own): the input still to encode, and an output that packs bits least
// significant first, as deflate does.
using System;

namespace Unity.IO.Compression
{
    internal class DeflateInput
    {
        public byte[] Buffer;
        public int StartIndex;
        public int Count;

        public void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }

    internal class OutputBuffer
    {
        readonly byte[] bytes;
        uint bits;
        int bitCount;

        public OutputBuffer(byte[] bytes) { this.bytes = bytes; }

        public int BytesWritten { get; private set; }
        public int FreeBytes => bytes.Length - BytesWritten;
        // Bytes that the bits still buffered will take.
        public int BitsInBuffer => (bitCount + 7) / 8;

        public void WriteBits(int n, uint value)
        {
            bits |= value << bitCount;
            bitCount += n;
            for (; bitCount >= 8; bitCount -= 8, bits >>= 8) bytes[BytesWritten++] = (byte)bits;
        }

        public void FlushBits()
        {
            if (bitCount > 0) bytes[BytesWritten++] = (byte)bits;
            bits = 0;
            bitCount = 0;
        }

        public void WriteUInt16(ushort value)
        {
            bytes[BytesWritten++] = (byte)value;
            bytes[BytesWritten++] = (byte)(value >> 8);
        }

        public void WriteBytes(byte[] source, int start, int count)
        {
            Array.Copy(source, start, bytes, BytesWritten, count);
            BytesWritten += count;
        }
    }
}
