/*
 * Wraps a GATT service and stores its UUID next to it, read when the service is assigned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class GattDeviceServiceDto: IGattDeviceServiceDto
    {
        private GattDeviceService _service;

        public Guid? Uuid { get; set; }

        public GattDeviceService Service
        {
            get => _service;
            set
            {
                _service = value;

                // Assigning a null service gives a null Uuid instead of throwing.
                Uuid = _service?.Uuid;
            }
        }
    }
}
