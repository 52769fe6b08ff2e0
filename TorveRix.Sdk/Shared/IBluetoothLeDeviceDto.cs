/*
 * Holds a Bluetooth LE device together with its GATT services, kept as DTOs.
 */
using System.Collections.Generic;
using Windows.Devices.Bluetooth;

namespace TorveRix.Sdk.Shared
{
    internal interface IBluetoothLeDeviceDto
    {
        BluetoothLEDevice Device { get; set; }
        IReadOnlyList<IGattDeviceServiceDto> Services { get; set; }
    }
}
