namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// A card reader found on a serial port.
    /// </summary>
    internal class SerialDeviceInformation
    {
        public string PortName { get; set; }
        /// <summary>
        /// Null when the device id has no third '#'-separated part.
        /// </summary>
        public string SerialNumber { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public CardReaderType ReaderType { get; set; }
    }
}
