namespace TorveRix.Sdk.Device.Protocol.Emv.Command
{
    /// <summary>
    /// Asks the reader for its device information; the request carries no data. The answer is TLV
    /// (see <see cref="Response.Converter.DeviceInfoResponseConverter"/>).
    /// </summary>
    internal class DeviceInfoCommand : UnprotectedCommand
    {
        protected override byte GetModuleId()
        {
            return (byte) CommandModules.ControlCommands;
        }

        protected override byte GetCommandId()
        {
            return (byte) ControlCommands.GetDeviceInfo;
        }

        /// <summary>
        /// The request is identified by its module and command ids alone, so the payload data is
        /// empty.
        /// </summary>
        protected override byte[] GetPayloadData()
        {
            return new byte[0];
        }
    }
}
