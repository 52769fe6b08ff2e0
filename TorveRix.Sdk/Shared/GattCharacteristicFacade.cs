/*
 * Wraps a GATT characteristic. Assigning one subscribes to its native value-change event and
 * re-raises each change as a DTO event with this facade as sender. The read and write methods
 * forward to the wrapped characteristic and turn its async operations into tasks. With no
 * characteristic set, the write methods return a null task instead of one that can be awaited.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class GattCharacteristicFacade : IGattCharacteristicFacade
    {
        /// <summary>
        /// Raised from the native callback in ValueChangedHandle. Subscribers receive this facade
        /// as sender, not the native characteristic.
        /// </summary>
        public event TypedEventHandler<IGattCharacteristicFacade, IGattValueChangedEventArgsDto> ValueChanged;

        private GattCharacteristic _characteristic;

        public GattCharacteristic Characteristic
        {
            get => _characteristic;
            set
            {
                _characteristic = value;

                // Each non-null assignment adds a subscription to that characteristic. Assigning
                // null only clears the field.
                if (_characteristic != null)
                    _characteristic.ValueChanged += ValueChangedHandle;
            }
        }

        private void ValueChangedHandle(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            // The null-conditional invoke skips raising the event when nothing is subscribed.
            ValueChanged?.Invoke(
                this,
                new GattValueChangedEventArgsDto { GattValueChangedEventArgs = args });
        }

        public Task<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            return Characteristic?.WriteValueAsync(value, writeOption).AsTask();
        }

        public Task<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            return Characteristic?.WriteValueAsync(value).AsTask();
        }

        /// <summary>
        /// Unlike the writes, this has no null guard, so a characteristic must be set first.
        /// </summary>
        public async Task<IGattReadResultDto> ReadValueAsync(BluetoothCacheMode cacheMode)
        {
            var gattReadResult = await Characteristic.ReadValueAsync(cacheMode);
            return new GattReadResultDto { Result = gattReadResult };
        }

        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(
            GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            // Writing this descriptor turns notifications or indications on or off at the device.
            // ValueChanged only fires once they are on.
            return Characteristic?.WriteClientCharacteristicConfigurationDescriptorAsync(
                clientCharacteristicConfigurationDescriptorValue).AsTask();
        }
    }
}
