/*
 * Opens a Bluetooth LE device from its id and returns it wrapped, with its GATT services already
 * loaded when the task completes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class BluetoothLeDeviceFacade : IBluetoothLeDeviceFacade
    {
        public async Task<IBluetoothLeDeviceDto> FromIdAsync(string id)
        {
            // A null result is still wrapped, and the DTO then has null Services.
            var device = await BluetoothLEDevice.FromIdAsync(id);

            return new BluetoothLeDeviceDto { Device = device };
        }
    }
}
