using System;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace TorveRix.Sdk.Shared
{
    [ExcludeCodeCoverage]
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

                Uuid = _service?.Uuid;
            }
        }
    }
}
