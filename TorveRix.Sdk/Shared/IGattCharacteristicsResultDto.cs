/*
 * Pairs a GATT communication status with the characteristic facades found by a lookup, so callers
 * can check the status first.
 */
using System.Collections.Generic;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace TorveRix.Sdk.Shared
{
    internal interface IGattCharacteristicsResultDto
    {
        GattCommunicationStatus Status { get; set; }
        IReadOnlyList<IGattCharacteristicFacade> Characteristics { get; set; }
    }
}
