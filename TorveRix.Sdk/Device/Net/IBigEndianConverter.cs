/*
 * Internal contract for big-endian conversion. Overloads write each primitive with its most
 * significant byte first, and two readers decode signed and unsigned 16-bit values.
 */
namespace TorveRix.Sdk.Device.Net
{
    internal interface IBigEndianConverter
    {
        byte[] GetBytes(bool value);

        byte[] GetBytes(char value);

        byte[] GetBytes(double value);

        byte[] GetBytes(float value);

        byte[] GetBytes(int value);

        byte[] GetBytes(long value);

        byte[] GetBytes(short value);

        byte[] GetBytes(uint value);

        byte[] GetBytes(ulong value);

        byte[] GetBytes(ushort value);

        short ToInt16(byte[] value, int startIndex);

        ushort ToUInt16(byte[] value, int startIndex);
    }
}
