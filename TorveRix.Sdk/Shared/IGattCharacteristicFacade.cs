/*
 * Contract wrapping a GATT characteristic. It reads with a chosen cache mode, writes with or
 * without a write option, writes the client configuration descriptor and raises ValueChanged with
 * DTO arguments.
 */
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared
{
    internal interface IGattCharacteristicFacade
    {
        event TypedEventHandler<IGattCharacteristicFacade, IGattValueChangedEventArgsDto> ValueChanged;
        GattCharacteristic Characteristic { get; set; }
        Task<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption);
        Task<GattCommunicationStatus> WriteValueAsync(IBuffer value);
        Task<IGattReadResultDto> ReadValueAsync(BluetoothCacheMode cacheMode);
        /// <summary>
        /// In GATT, writing this descriptor is how a client turns notifications or indications on
        /// or off. That switch is what makes the device push the updates that ValueChanged reports.
        /// </summary>
        Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue);
    }
}
