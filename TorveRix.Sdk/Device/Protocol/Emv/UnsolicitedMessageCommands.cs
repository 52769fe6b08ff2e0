namespace TorveRix.Sdk.Device.Protocol.Emv
{
    /// <summary>
    /// Command ids of the <see cref="CommandModules.UnsolicitedMessageCommands"/> module: messages the reader sends
    /// on its own. Their data is one byte, a <see cref="Shared.ReaderNotification"/> code.
    /// </summary>
    internal enum UnsolicitedMessageCommands : byte
    {
        /// <summary>
        /// Same value as GetDeviceInfo; only the module id tells them apart.
        /// </summary>
        ConfirmationOfControlCommands = 0x01
    }
}
