namespace TorveRix.Sdk.Device.Protocol.Emv
{
    /// <summary>
    /// Command ids of the <see cref="CommandModules.ControlCommands"/> module.
    /// </summary>
    internal enum ControlCommands : byte
    {
        /// <summary>
        /// Matched against byte 5 of unprotected frames by the response converters.
        /// </summary>
        GetDeviceInfo = 0x01,
        GetCardStatus = 0x02
    }
}
