using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// Defines the behavior of the card reader detection.
    /// </summary>
    internal interface IReaderFinder
    {
        /// <summary>
        /// Look for card readers available via USB.
        /// </summary>
        /// <returns>List of found devices.</returns>
        Task<List<SerialDeviceInformation>> FindAllUsbAsync();

        /// <summary>
        /// Look for card  devices available via Bluetooth Gatt.
        /// </summary>
        /// <param name="cardReaderType"></param>
        /// <param name="foundDevicesTimeoutSeconds"></param>
        /// <param name="noDevicesTimeoutSeconds"></param>
        /// <returns>List of found devices.</returns>
        Task<ConcurrentBag<IDeviceInformationDto>> FindAllBluetoothGattAsync(
            CardReaderType cardReaderType, int foundDevicesTimeoutSeconds, int noDevicesTimeoutSeconds);

        /// <summary>
        /// Looks for any card reader available via USB. Returns the first one to be detected.
        /// </summary>
        /// <returns>Object representing a valid card reader.</returns>
        Task<ICardReader> GetDefaultUsbReader();

        /// <summary>
        /// Gets a card reader linked to the specified device information. Requires the VID & PID to be present in the
        /// device information object.
        /// </summary>
        /// <param name="deviceInformation">Device information to look for.</param>
        /// <returns>Object representing a valid card reader, or null if none found.</returns>
        Task<ICardReader> GetReaderBySerialDeviceInformation(SerialDeviceInformation deviceInformation);

        /// <summary>
        /// Gets a reader for the given device over the given media. No reader type is passed here,
        /// unlike the Bluetooth-specific method below.
        /// </summary>
        Task<ICardReader> GetReaderByDeviceInformation(IDeviceInformationDto deviceInformation,
            ConnectionType connectionType);

        /// <summary>
        /// Bluetooth Gatt counterpart that takes a reader type, as FindAllBluetoothGattAsync and
        /// IBluetoothGattConnection.SetDevice do; the media is implied by the method.
        /// </summary>
        Task<ICardReader> GetBluetoothReaderByDeviceInformation(IDeviceInformationDto deviceInformation,
            CardReaderType cardReaderType);
    }
}
