namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    /// <summary>
    /// A frame received from the reader, not interpreted yet.
    /// ACK and NACK are unprotected frames of module 0x00 without data: command id 0x06 is ACK, 0x15 is NACK
    /// (the ASCII control codes).
    /// </summary>
    internal class GenericResponse
    {
        internal const byte AckNackModuleId = 0x00;
        internal const byte AckCommandId = 0x06;
        internal const byte NackCommandId = 0x15;

        public byte[] BackingData { get; set; }

        public byte[] Payload { get; set; }

        public byte SequenceId { get; set; }

        public byte ModuleId { get; set; }

        public byte CommandId { get; set; }

        /// <summary>
        /// For protected frames FromArray leaves ModuleId and CommandId at 0, and Payload holds
        /// everything between header and CRC.
        /// </summary>
        public bool IsProtectedMessage { get; set; }

        public bool IsRfuFlagSet { get; set; }

        public bool IsAck()
        {
            // A protected frame never counts as ACK or NACK, whatever its bytes.
            return !IsProtectedMessage && ModuleId == AckNackModuleId && CommandId == AckCommandId;
        }

        public bool IsNack()
        {
            return !IsProtectedMessage && ModuleId == AckNackModuleId && CommandId == NackCommandId;
        }
    }
}
