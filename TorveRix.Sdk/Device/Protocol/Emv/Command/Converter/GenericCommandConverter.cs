/*
 * Builds and re-serializes GenericCommand frames. FromArray takes a body running from the header
 * to the payload's end, checks its stated length, and wraps it as STX, body, big-endian CRC, ETX.
 * ToArray returns a copy of that frame. For an unprotected frame it first stamps a fresh sequence
 * byte and recomputes the CRC.
 */
using System;
using TorveRix.Sdk.Device.Net;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Emv.Command.Converter
{
    internal class GenericCommandConverter: IGenericCommandConverter
    {
        [Dependency]
        public ICrc16 Crc16 { get; set; }
        [Dependency]
        public IBigEndianConverter BigEndianConverter { get; set; }
        
        public byte[] ToArray(GenericCommand command)
        {
            if (command?.BackingData == null)
                throw new InvalidOperationException("Command backing data is null");
            
            // The copy keeps the stored frame unchanged, so each call stamps its sequence ID on
            // new bytes.
            var commandData = (byte[]) command.BackingData.Clone();

            // Values assumes we have a length data and checksum data present
            if (!command.IsProtected())
            {
                if (commandData.Length < 4)
                    throw new InvalidOperationException("Command backing data length should be at least 4");

                // Update data sequence ID
                commandData[3] = command.GetNextSequenceId();

                // Recalculate CRC
                var calculatedCrc = BigEndianConverter.GetBytes(Crc16.Compute(commandData, 1, commandData.Length - 4));
                // The CRC covers bytes 1 through Length - 4 (everything between STX and the CRC)
                // and is written big-endian just before the final ETX byte.
                commandData[commandData.Length - 3] = calculatedCrc[0];
                commandData[commandData.Length - 2] = calculatedCrc[1];
            }

            return commandData;
        }

        public GenericCommand FromArray(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (data.Length < 2)
                throw new ArgumentOutOfRangeException(nameof(data),
                    "Command bytestream does not meet minimum message length");

            var commandHeader = BigEndianConverter.ToUInt16(data, 0);
            // The header's top bit marks a protected message; its low 14 bits give the payload
            // length.
            var isProtectedMessage = (commandHeader & MessageSpec.HeaderProtectedMessageFieldMask) != 0;
            var expectedLength = (ushort) (commandHeader & MessageSpec.HeaderPayloadLengthFieldMask);

            // An unprotected body is header, sequence byte and payload, so 5 bytes {0x00, 0x02,
            // seq, module, command} pass: 2 + 3 = 5.
            if (data.Length != expectedLength + (isProtectedMessage ? 8 : 3))
                throw new ArgumentOutOfRangeException(nameof(data),
                    "Command body indicated length is different than supplied bytes");

            var command = new GenericCommand();
            
            // Four extra slots hold STX, two CRC bytes and ETX; a 5-byte body becomes a 9-byte
            // frame.
            command.BackingData = new byte[data.Length + 4];
            command.BackingData[0] = MessageSpec.Stx;
            Array.Copy(data, 0, command.BackingData, 1, data.Length);

            // The CRC covers exactly the body, which is the same range that ToArray later
            // recomputes.
            var computedCrc = BigEndianConverter.GetBytes(Crc16.Compute(data));
            command.BackingData[command.BackingData.Length-3] = computedCrc[0];
            command.BackingData[command.BackingData.Length-2] = computedCrc[1];
            command.BackingData[command.BackingData.Length-1] = MessageSpec.Etx;

            return command;
        }
    }
}
