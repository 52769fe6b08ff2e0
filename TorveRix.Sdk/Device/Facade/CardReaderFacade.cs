/*
 * Adapts reader discovery for public callers. Each search is handed unchanged to the injected
 * reader finder, and each device it returns is copied into a public data object. USB results keep
 * their port, serial number, connection type and reader type. Bluetooth GATT results keep only an
 * ID and a name, so the facade adds the reader type itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorveRix.Sdk.Device.Facade.Dto;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Connection;

namespace TorveRix.Sdk.Device.Facade
{
    internal class CardReaderFacade : ICardReaderFacade
    {
        private readonly IReaderFinder _readerFinder;

        public CardReaderFacade( IReaderFinder readerFinder)
        {
            _readerFinder = readerFinder;
        }

        public async Task<List<Dto.SerialDeviceInformation>> FindAllUsbAsync()
        {
            var devices = await _readerFinder.FindAllUsbAsync();

            var result = devices.Select(x => new Dto.SerialDeviceInformation
            {
                ConnectionType = x.ConnectionType,
                PortName = x.PortName,
                ReaderType = x.ReaderType,
                SerialNumber = x.SerialNumber
            }).ToList();

            return result;
        }

        public async Task<List<CardReaderInformation>> FindAllBluetoothGattAsync(CardReaderType cardReaderType,
            int foundDevicesTimeoutSeconds,
            int noDevicesTimeoutSeconds)
        {
            var devices = await _readerFinder.FindAllBluetoothGattAsync(cardReaderType, foundDevicesTimeoutSeconds,
                noDevicesTimeoutSeconds);

            var result = devices.Select(x => new CardReaderInformation
            {
                CardReaderType = cardReaderType,
                Id = x.Id,
                Name = x.Name
            }).ToList();

            return result;
        }
    }
}
