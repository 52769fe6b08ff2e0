/*
 * Finds TorveRix Air readers and opens connections to them. USB readers are found through a device
 * selector built from the vendor and product ids. FindAllUsbAsync briefly opens each one to learn
 * its port name. Each Get method turns a device, found or given, into a connection from the
 * connection factory, and OpenReaderAsync starts that connection before the reader factory wraps
 * it. The facades and factories are properties that Unity fills, so they must be set before any
 * method runs.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorveRix.Sdk.Shared;
using Unity;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    internal class ReaderFinder : IReaderFinder
    {
        /// <summary>USB vendor id of the TorveRix Air reader's serial interface.</summary>
        internal const ushort UsbVendorId = 0x1209;

        /// <summary>USB product id of the TorveRix Air reader's serial interface.</summary>
        internal const ushort UsbProductId = 0xA112;

        /// <summary>
        /// [Dependency] makes Unity set the property when it builds the object; on an instance made
        /// with new it stays null.
        /// </summary>
        [Dependency]
        public ISerialDeviceFacade SerialDeviceFacade { get; set; }

        [Dependency]
        public IDeviceInformationFacade DeviceInformationFacade { get; set; }

        [Dependency]
        public IConnectionFactory ConnectionFactory { get; set; }

        [Dependency]
        public IReaderFactory ReaderFactory { get; set; }

        public async Task<List<SerialDeviceInformation>> FindAllUsbAsync()
        {
            var result = new List<SerialDeviceInformation>();
            foreach (var device in await FindUsbReadersAsync().ConfigureAwait(false))
            {
                // Each device is opened only to read its port name; if opening throws, the whole
                // call fails and the readers already collected are lost.
                var serialDevice = await SerialDeviceFacade.FromIdAsync(device.Id).ConfigureAwait(false);
                // The serial number is the third '#' part of the id:
                // \\?\USB#VID_xxxx&PID_xxxx#ABC123#{…} splits into four parts and gives ABC123; an
                // id with fewer than three parts gives null.
                result.Add(new SerialDeviceInformation
                {
                    PortName = serialDevice.PortName,
                    // a USB device id reads \\?\USB#VID_xxxx&PID_xxxx#<serial number>#{interface class}
                    SerialNumber = device.Id.Split('#').ElementAtOrDefault(2),
                    ConnectionType = ConnectionType.Usb,
                    ReaderType = CardReaderType.Air
                });
                serialDevice.Dispose();
            }

            return result;
        }

        public Task<ConcurrentBag<IDeviceInformationDto>> FindAllBluetoothGattAsync(CardReaderType cardReaderType,
            int foundDevicesTimeoutSeconds, int noDevicesTimeoutSeconds)
        {
            return DeviceInformationFacade.FindAllBluetoothAirAsync(foundDevicesTimeoutSeconds, noDevicesTimeoutSeconds);
        }

        public async Task<ICardReader> GetDefaultUsbReader()
        {
            // Takes the first match in the facade's order; with no reader attached the result is
            // null and nothing is opened.
            var device = (await FindUsbReadersAsync().ConfigureAwait(false)).FirstOrDefault();
            return device == null ? null : await GetReaderByDeviceInformation(device, ConnectionType.Usb).ConfigureAwait(false);
        }

        public async Task<ICardReader> GetReaderBySerialDeviceInformation(SerialDeviceInformation deviceInformation)
        {
            // Finds the device behind the given port name; the connection is built as USB whatever
            // ConnectionType the argument carries.
            var devices = await DeviceInformationFacade
                .FindAllAsync(SerialDeviceFacade.GetDeviceSelector(deviceInformation.PortName)).ConfigureAwait(false);
            var device = devices.FirstOrDefault();
            return device == null ? null : await GetReaderByDeviceInformation(device, ConnectionType.Usb).ConfigureAwait(false);
        }

        public Task<ICardReader> GetReaderByDeviceInformation(IDeviceInformationDto deviceInformation,
            ConnectionType connectionType)
        {
            return OpenReaderAsync(ConnectionFactory.GetConnection(deviceInformation, connectionType));
        }

        public Task<ICardReader> GetBluetoothReaderByDeviceInformation(IDeviceInformationDto deviceInformation,
            CardReaderType cardReaderType)
        {
            return OpenReaderAsync(
                ConnectionFactory.GetConnection(deviceInformation, ConnectionType.BluetoothGatt, cardReaderType));
        }

        private Task<List<IDeviceInformationDto>> FindUsbReadersAsync()
        {
            return DeviceInformationFacade.FindAllAsync(
                SerialDeviceFacade.GetDeviceSelectorFromUsbVidPid(UsbVendorId, UsbProductId));
        }

        /// <summary>
        /// Starts a fresh connection (a payment disposes its reader's connection) and hands it to the reader factory;
        /// a connection that fails to start is disposed.
        /// </summary>
        private async Task<ICardReader> OpenReaderAsync(IBaseConnection connection)
        {
            try
            {
                await connection.StartAsync().ConfigureAwait(false);
            }
            catch
            {
                connection.Dispose();
                // throw; keeps the original exception and stack trace, so the caller sees why
                // starting failed and gets no reader.
                throw;
            }

            return ReaderFactory.GetReader(connection);
        }
    }
}
