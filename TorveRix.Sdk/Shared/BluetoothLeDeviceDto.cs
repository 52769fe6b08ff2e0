/*
 * Wraps a Bluetooth LE device. Each time a device is assigned, it fetches that device's GATT
 * services and wraps each one in a service DTO, so Services always matches the device set last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Windows.Devices.Bluetooth;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class BluetoothLeDeviceDto : IBluetoothLeDeviceDto
    {
        private BluetoothLEDevice _device;

        public IReadOnlyList<IGattDeviceServiceDto> Services { get; set; }

        public BluetoothLEDevice Device
        {
            get => _device;
            set
            {
                _device = value;
                // The setter's thread blocks until the service query finishes. A null device
                // leaves Services null, not empty.
                Services = _device?
                    .GetGattServicesAsync().GetAwaiter().GetResult()
                    .Services
                    .Select(service => new GattDeviceServiceDto { Service = service })
                    .ToList();
            }
        }
    }
}
