/*
 * Extends the base connection with a device binding that also carries the reader type.
 */
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    internal interface IBluetoothGattConnection : IBaseConnection
    {
        void SetDevice(IDeviceInformationDto device, CardReaderType cardReaderType);
    }
}
