/*
 * Contract for building serial device selector strings from a port name or a USB vendor and
 * product id, and for opening a device by id.
 */
using System.Threading.Tasks;

namespace TorveRix.Sdk.Shared
{
    internal interface ISerialDeviceFacade
    {
        string GetDeviceSelector(string portName);
        string GetDeviceSelectorFromUsbVidPid(ushort vendorId, ushort productId);

        Task<ISerialDeviceDto> FromIdAsync(string deviceId);
    }
}
