/*
 * Computes the protocol CRC over a whole array, a slice of an array, or a byte range of a stream;
 * all three start from the initial value and feed each byte through the same bitwise Update step.
 */
using System.IO;

namespace TorveRix.Sdk.Device.Net
{
    /// <summary>
    /// CRC-16/CCITT-FALSE of the reader protocol: polynomial 0x1021, initial value 0xFFFF, no reflection, no final XOR.
    /// </summary>
    internal class Crc16 : ICrc16
    {
        private const ushort Polynomial = 0x1021;
        private const ushort InitialValue = 0xFFFF;

        public ushort Compute(byte[] data)
        {
            return Compute(data, 0, data.Length);
        }

        public ushort Compute(byte[] data, int start, int length)
        {
            var crc = InitialValue;
            for (var i = start; i < start + length; i++)
                crc = Update(crc, data[i]);

            return crc;
        }

        public ushort Compute(Stream stream, long start, long length)
        {
            var crc = InitialValue;
            // Seeks from the start of the stream, so the stream must support seeking; afterwards
            // its position sits just after the range.
            stream.Seek(start, SeekOrigin.Begin);
            for (long i = 0; i < length; i++)
                crc = Update(crc, (byte) stream.ReadByte());

            return crc;
        }

        private static ushort Update(ushort crc, byte value)
        {
            // Moves the byte into the high half, then shifts eight times and XORs in the
            // polynomial whenever the top bit falls out. For example, the ASCII string 123456789
            // gives 0x29B1.
            crc ^= (ushort) (value << 8);
            for (var bit = 0; bit < 8; bit++)
                crc = (crc & 0x8000) != 0 ? (ushort) ((crc << 1) ^ Polynomial) : (ushort) (crc << 1);

            return crc;
        }
    }
}
