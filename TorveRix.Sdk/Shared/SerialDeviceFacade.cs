/*
 * Forwards serial selector construction and device opening to the WinRT SerialDevice API. The
 * selector strings are for device enumeration, and FromIdAsync turns a found id into a
 * SerialDeviceDto.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Windows.Devices.SerialCommunication;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class SerialDeviceFacade : ISerialDeviceFacade
    {
        public string GetDeviceSelectorFromUsbVidPid(ushort vendorId, ushort productId)
        {
            return SerialDevice.GetDeviceSelectorFromUsbVidPid(vendorId, productId);
        }

        public string GetDeviceSelector(string portName)
        {
            return SerialDevice.GetDeviceSelector(portName);
        }

        public async Task<ISerialDeviceDto> FromIdAsync(string deviceId)
        {
            // SerialDevice.FromIdAsync can return null, for example when the device cannot be
            // opened. The DTO is still created in that case, with a null Device.
            SerialDevice device = await SerialDevice.FromIdAsync(deviceId);
            return new SerialDeviceDto() { Device = device };
        }
    }
}
