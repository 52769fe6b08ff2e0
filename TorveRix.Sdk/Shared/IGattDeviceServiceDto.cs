/*
 * Holds a GATT service together with an optional UUID that may be null.
 */
using System;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace TorveRix.Sdk.Shared
{
    internal interface IGattDeviceServiceDto
    {
        Guid? Uuid { get; set; }
        GattDeviceService Service { get; set; }
    }
}
