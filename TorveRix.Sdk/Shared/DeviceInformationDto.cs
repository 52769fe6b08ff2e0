/*
 * Wraps a device-enumeration entry and copies its id, name and property map into the DTO when the
 * device is assigned.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Windows.Devices.Enumeration;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class DeviceInformationDto : IDeviceInformationDto
    {
        private DeviceInformation _device;

        public string Id { get; set; }
        public string Name { get; set; }

        public IReadOnlyDictionary<string, object> Properties { get; protected set; }

        public DeviceInformation Device
        {
            get => _device;
            set
            {
                _device = value;

                // Assigning null throws here, after _device has already been replaced. Properties
                // refers to the map the device exposes.
                Id = _device.Id;
                Properties = _device.Properties;
                Name = _device.Name;
            }
        }
    }
}
