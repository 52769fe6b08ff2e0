namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// A card reader connection over the reader's USB serial port.
    /// </summary>
    internal interface IUsbConnection : IBaseConnection
    {
    }
}
