/*
 * Converts primitives to and from big-endian byte order, built on BitConverter. Each GetBytes
 * overload takes the host-order bytes and reverses them on a little-endian host, so the most
 * significant byte always comes first. Only 16-bit values can be read back: two bytes are swapped
 * before BitConverter decodes them. The command converters use it for the length header and the
 * CRC bytes.
 */
using System;

namespace TorveRix.Sdk.Device.Net
{
    internal class BigEndianConverter: IBigEndianConverter
    {
        public byte[] GetBytes(bool value)
        {
            // A bool is a single byte, so the reversal below leaves it unchanged.
            var bytes = BitConverter.GetBytes(value);
            // On a little-endian host, GetBytes((ushort)0x1234) first gives {0x34, 0x12}, which
            // the reversal turns into {0x12, 0x34}.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(char value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(double value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(short value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(int value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(long value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(float value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(ushort value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(uint value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public byte[] GetBytes(ulong value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return bytes;
        }

        public short ToInt16(byte[] value, int startIndex)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            // Two bytes are read, so startIndex may be at most Length - 2; for a 4-byte array,
            // index 3 throws.
            if (startIndex >= value.Length || startIndex + 1 >= value.Length)
                throw new ArgumentOutOfRangeException(nameof(startIndex));

            // The pair is passed swapped, so on a little-endian host {0x01, 0x02} reads as 0x0102,
            // i.e. 258.
            return BitConverter.ToInt16(new[] {value[startIndex + 1], value[startIndex]}, 0);
        }

        public ushort ToUInt16(byte[] value, int startIndex)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            if (startIndex >= value.Length || startIndex + 1 >= value.Length)
                throw new ArgumentOutOfRangeException(nameof(startIndex));

            // Same swap as ToInt16 but unsigned, so {0x80, 0x00} gives 32768 instead of -32768.
            return BitConverter.ToUInt16(new[] {value[startIndex + 1], value[startIndex]}, 0);
        }
    }
}
