namespace TorveRix.Sdk.Device.Protocol.Emv
{
    /// <summary>
    /// Module ids of the reader protocol (the byte after the sequence id of a frame).
    /// Module 0x00 is reserved for ACK/NACK frames (see <see cref="Response.GenericResponse"/>).
    /// </summary>
    internal enum CommandModules : byte
    {
        /// <summary>
        /// Compared with byte 4 of unprotected frames, so values must match the reader's module
        /// ids.
        /// </summary>
        ControlCommands = 0x01,
        UnsolicitedMessageCommands = 0x02
    }
}
