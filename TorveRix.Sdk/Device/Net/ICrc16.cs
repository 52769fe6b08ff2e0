using System.IO;

namespace TorveRix.Sdk.Device.Net
{
    /// <summary>
    /// CRC16 hash over message bytes. The ushort result fills the two checksum bytes counted in
    /// MessageSpec.MinimumMessageLength. The overloads differ only in their source: a whole array,
    /// a slice of an array, or a range of a stream.
    /// </summary>
    internal interface ICrc16
    {
        /// <summary>
        /// Computes CRC16 based hash
        /// </summary>
        /// <param name="data">Data to compute hash.</param>
        /// <returns>Computed Crc16 value.</returns>
        ushort Compute(byte[] data);

        /// <summary>
        /// Computes CRC16 based hash
        /// </summary>
        /// <param name="data">Data to compute hash.</param>
        /// <param name="start">Index of the start byte in data to be computed</param>
        /// <param name="length">Number of bytes to be computed in data</param>
        /// <returns>Computed Crc16 value.</returns>
        ushort Compute(byte[] data, int start, int length);

        /// <summary>
        /// Computes CRC16 based hash
        /// </summary>
        /// <param name="stream"><see cref="Stream"/> object reference</param>
        /// <param name="start">Defines where to start computing</param>
        /// <param name="length">Numbers of bytes to be computed</param>
        /// <returns>Computed Crc16 value.</returns>
        ushort Compute(Stream stream, long start, long length);
    }
}
