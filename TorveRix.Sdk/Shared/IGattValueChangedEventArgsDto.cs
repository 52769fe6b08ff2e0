/*
 * Wraps WinRT value-changed event arguments and exposes the new characteristic value buffer
 * directly.
 */
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared
{
    internal interface IGattValueChangedEventArgsDto
    {
        IBuffer CharacteristicValue { get; set; }
        GattValueChangedEventArgs GattValueChangedEventArgs { get; set; }
    }
}
