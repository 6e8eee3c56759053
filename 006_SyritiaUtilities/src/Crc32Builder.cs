using System;
using System.Text;

namespace Syritia.ST.Graphic.GraphicSafeEditor.CRC32
{
    /// <summary>
    /// Builds a CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) over chained calls:
    /// NewCrc32(start) sets the value, each CalcCrc32 continues it, ActualCrc32 reads it.
    /// NewCrc32(0) followed by the bytes of "123456789" gives 0xCBF43926.
    /// </summary>
    public class Crc32Builder
    {
        private static readonly uint[] Table = CreateTable();

        private uint actualCrc32;

        public uint ActualCrc32
        {
            get { return this.actualCrc32; }
        }

        public void NewCrc32(uint startValue)
        {
            this.actualCrc32 = startValue;
        }

        /// <summary>Continues the CRC over the first length bytes of data.</summary>
        public void CalcCrc32(byte[] data, uint length)
        {
            uint crc = ~this.actualCrc32;
            for (uint i = 0; i < length; i++)
            {
                crc = Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }

            this.actualCrc32 = ~crc;
        }

        /// <summary>Continues the CRC over the low size bytes of value (little endian); name tells what is hashed.</summary>
        public void CalcCrc32(long value, uint size, string name)
        {
            this.CalcCrc32(BitConverter.GetBytes(value), size);
        }

        /// <summary>Continues the CRC over the single-byte characters of data.</summary>
        public void CalcStringCrc32(string data)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(data);
            this.CalcCrc32(bytes, (uint)bytes.Length);
        }

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}
