/*
 * Contract for device enumeration. FindAllAsync takes a device selector string.
 * FindAllBluetoothAirAsync takes two timeouts in seconds and returns a thread-safe bag.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TorveRix.Sdk.Shared
{
    internal interface IDeviceInformationFacade
    {
        Task<List<IDeviceInformationDto>> FindAllAsync(string deviceSelector);
        Task<ConcurrentBag<IDeviceInformationDto>> FindAllBluetoothAirAsync(int foundDevicesTimeoutSeconds, int noDevicesTimeoutSeconds);
    }
}
