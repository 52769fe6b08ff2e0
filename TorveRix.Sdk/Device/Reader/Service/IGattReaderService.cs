/*
 * Describes the GATT side of one reader: four settable characteristic handles for reading,
 * writing, power state and waking, plus the device, its service, the reader type, an async
 * initialization taking device and type, and disposal.
 */
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Reader.Service
{
    internal interface IGattReaderService
    {
        IGattCharacteristicFacade ReadCharacteristic { get; set; }

        IGattCharacteristicFacade WriteCharacteristic { get; set; }

        IGattCharacteristicFacade PowerStateCharacteristic { get; set; }

        IGattCharacteristicFacade WakeCharacteristic { get; set; }

        CardReaderType ReaderType { get; set; }

        IDeviceInformationDto Device { get; set; }

        GattDeviceServiceDto DeviceService { get; set; }

        System.Threading.Tasks.Task InitializeAsync(IDeviceInformationDto device, CardReaderType cardReaderType);

        void Dispose();
    }
}
