/*
 * Contract for obtaining a Bluetooth LE device DTO asynchronously from a device id.
 */
using System.Threading.Tasks;

namespace TorveRix.Sdk.Shared
{
    internal interface IBluetoothLeDeviceFacade
    {
        Task<IBluetoothLeDeviceDto> FromIdAsync(string id);
    }
}
