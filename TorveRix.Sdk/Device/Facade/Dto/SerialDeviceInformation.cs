/*
 * Plain mutable data holder that the facade fills, one per USB device found, with values copied
 * from the reader finder's results.
 */
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Connection;

namespace TorveRix.Sdk.Device.Facade.Dto
{
    public class SerialDeviceInformation
    {
        public SerialDeviceInformation()
        {
        }
        public string PortName { get; set; }
        public string SerialNumber { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public CardReaderType ReaderType { get; set; }
    }
}
