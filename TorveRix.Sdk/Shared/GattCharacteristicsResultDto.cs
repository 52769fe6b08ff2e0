/*
 * Wraps a characteristics query result. It copies the status and wraps each characteristic in a
 * facade, which subscribes to that characteristic's value changes as soon as it is created.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class GattCharacteristicsResultDto : IGattCharacteristicsResultDto
    {
        private GattCharacteristicsResult _result;

        public GattCharacteristicsResult Result
        {
            get => _result;
            set
            {
                _result = value;

                // Assigning null throws here, after _result has been replaced. Each assignment
                // builds new facades, one for each characteristic, in the result's order.
                Status = _result.Status;
                Characteristics = _result.Characteristics.Select(characteristic => new GattCharacteristicFacade { Characteristic = characteristic }).ToList();
            }
        }

        public GattCommunicationStatus Status { get; set; }

        public IReadOnlyList<IGattCharacteristicFacade> Characteristics { get; set; }
    }
}
