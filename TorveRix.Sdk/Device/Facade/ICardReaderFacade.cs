/*
 * Public contract for discovering card readers. It returns plain object lists, either for USB
 * serial devices or for Bluetooth GATT readers of one requested type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TorveRix.Sdk.Device.Facade.Dto;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Device.Facade
{
    public interface ICardReaderFacade
    {
        
        Task<List<SerialDeviceInformation>> FindAllUsbAsync();

        Task<List<CardReaderInformation>> FindAllBluetoothGattAsync(CardReaderType cardReaderType,
            int foundDevicesTimeoutSeconds,
            int noDevicesTimeoutSeconds);
    }
}
