/*
 * Wraps a GATT read result and exposes its communication status and value buffer as separate
 * settable properties.
 */
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared
{
    internal interface IGattReadResultDto
    {
        GattReadResult Result { get; set; }
        GattCommunicationStatus Status { get; set; }
        IBuffer Value { get; set; }
    }
}
