/*
 * Frames an UnprotectedCommand as STX, a two-byte big-endian length, a fresh sequence byte, then
 * the module ID, command ID and data. A CRC and ETX follow. A payload of 3 bytes makes a 10-byte
 * frame with header {0x00, 0x03}.
 */
using System;
using System.IO;
using TorveRix.Sdk.Device.Net;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Emv.Command.Converter
{
    internal class UnprotectedCommandConverter: IUnprotectedCommandConverter
    {
        [Dependency]
        public ICrc16 Crc16 { get; set; }

        [Dependency]
        public IBigEndianConverter BigEndianConverter { get; set; }

        public byte[] ToArray(UnprotectedCommand command)
        {
            // The payload must fit the 14-bit length field (at most 16383 bytes). The top two
            // header bits then stay zero, marking it unprotected with RFU clear.
            var commandData = command.GetPayload();
            // Sanity check, shouldn't ever happen, but you never know ^_^
            if (commandData.Length > MessageSpec.HeaderPayloadLengthFieldMask)
                throw new InvalidDataException("Command data is too long");

            // "Sanitize" length value, ignore client input length
            var headerLength = BigEndianConverter.GetBytes((ushort) (commandData.Length & MessageSpec.HeaderPayloadLengthFieldMask));
            // Resizing keeps the two length bytes and adds a third slot for the sequence ID.
            Array.Resize(ref headerLength, 3);
            headerLength[2] = command.GetNextSequenceId();

            using (var ms = new MemoryStream())
            {
                ms.WriteByte(MessageSpec.Stx);
                ms.Write(headerLength, 0, headerLength.Length);
                ms.Write(commandData, 0, commandData.Length);
                // The CRC covers everything after STX written so far: header, sequence byte and
                // payload.
                var checksum = BigEndianConverter.GetBytes(Crc16.Compute(ms, 1, ms.Length - 1));
                // Seeking to the end makes the checksum append after the payload, wherever the CRC
                // computation left the stream position.
                ms.Seek(0, SeekOrigin.End);
                ms.Write(checksum, 0, checksum.Length);
                ms.WriteByte(MessageSpec.Etx);
                ms.Flush();
                return ms.ToArray();
            }
        }
    }
}
