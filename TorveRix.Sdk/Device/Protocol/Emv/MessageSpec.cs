namespace TorveRix.Sdk.Device.Protocol.Emv
{
    /// <summary>
    /// Framing constants for reader messages. The 16-bit header has a 14-bit length field, so a
    /// payload is at most 0x3FFF = 16383 bytes. A message with no body data adds up to
    /// 1+2+1+1+1+2+1 = 9 bytes.
    /// </summary>
    internal static class MessageSpec
    {
        /// <summary>The payload data protocol messages must have this value at the beginning. </summary>
        public const byte Stx = 0x02;

        /// <summary>The payload data protocol messages must have this value at the end. </summary>
        public const byte Etx = 0x03;

        /// <summary>The 2nd most significant bit of the header holds the RFU field and must be set to 0 all the time. </summary>
        public const ushort HeaderRfuFieldMask = 0x4000;

        /// <summary>The most significant bit of the header holds the protected message field, which indicates whether the message has an encrypted body. </summary>
        public const ushort HeaderProtectedMessageFieldMask = 0x8000;

        /// <summary>The remaining part of the header contains a 14 bit length field. </summary>
        public const ushort HeaderPayloadLengthFieldMask = 0x3FFF;

        /// <summary>
        /// STX (1 byte) + HEADER (2 byte) + MODULE ID (1 byte) + COMMAND ID (1 byte) + SEQUENCE ID (1 byte) + CHECKSUM (2 bytes) + ETX (1 byte)
        /// </summary>
        public const int MinimumMessageLength = 1 + 2 + 1 + 1 + 1 + 2 + 1;

        /// <summary>Minimum length of a protected message in bytes. </summary>
        public const int MinimumProtectedMessageLength = 14;
    }
}
