/*
 * Writes one uncompressed (stored) deflate block. It sends a 3-bit block header and pads to a byte
 * boundary. Then it writes LEN and its one's complement NLEN, and copies the bytes it counted from
 * the input into the output.
 */
namespace Unity.IO.Compression
{

    using System;
    
    internal class CopyEncoder
    {
        const int PaddingSize = 5;
        const int MaxUncompressedBlockSize = 65536;

        public CopyEncoder() { }
        
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int count = 0;
            if (input != null)
            {
                // The count is capped by the output's free space, minus 5 bytes and any pending
                // bits, and then by 65531. For example, 100000 input bytes, 70000 free bytes and 3
                // pending bits give min(100000, 69992), which is cut to 65531 so it fits the
                // 16-bit LEN. A null input gives an empty block with LEN 0.
                count = Math.Min(input.Count, output.FreeBytes - (PaddingSize + output.BitsInBuffer));
                if (count > MaxUncompressedBlockSize - PaddingSize)
                    count = MaxUncompressedBlockSize - PaddingSize;
            }

            if (isFinal)
            {
                // write the Bfinal and Btype bits
                output.WriteBits(3, 1);
            }
            else  // 000
            {
                output.WriteBits(3, 0);
            }
            output.FlushBits(); //pad the rest of the bits in that byte with zero
            WriteLenNLen((UInt16)count, output);
            if (input != null && count > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, count);
                input.ConsumeBytes(count);
            }
        }

        void WriteLenNLen(UInt16 len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            unchecked
            {
                // NLEN is the bitwise complement of LEN, so LEN 0 gives 0xFFFF.
                UInt16 negLen = (UInt16)~len;
                output.WriteUInt16(negLen);
            }
        }
    }
}
