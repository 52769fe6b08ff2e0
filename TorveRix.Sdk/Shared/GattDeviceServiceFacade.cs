/*
 * Wraps Windows Bluetooth GATT lookups and results in facade and DTO types.
 * GattDeviceServiceFacade finds characteristics by UUID on the service held in an
 * IGattDeviceServiceDto. The two DTO classes copy status, value and changed-value fields out of
 * the WinRT objects at the moment those objects are assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared {
    [ExcludeFromCodeCoverage]
    internal class GattDeviceServiceFacade : IGattDeviceServiceFacade
    {
        /// <summary>
        /// The Guid string constructor throws FormatException on malformed input. Only the
        /// Characteristics list of the lookup result is used here, and its status is not returned.
        /// </summary>
        public async Task<IReadOnlyList<IGattCharacteristicFacade>> GetCharacteristics(string guid, IGattDeviceServiceDto gattDeviceServiceDto)
        {
            GattCharacteristicsResult result = await gattDeviceServiceDto.Service.GetCharacteristicsForUuidAsync(new Guid(guid));
            // ToList builds the facades once, so repeated reads of the list return the same
            // wrapper instances.
            return result.Characteristics.Select(characteristic => new GattCharacteristicFacade() { Characteristic = characteristic }).ToList();
        }

        /// <summary>
        /// Returns the whole lookup result wrapped, so callers can check the communication status
        /// before touching the characteristics.
        /// </summary>
        public async Task<IGattCharacteristicsResultDto> GetCharacteristicsForUuid(Guid characteristicUuid, IGattDeviceServiceDto gattDeviceServiceDto)
        {
            GattCharacteristicsResult result = await gattDeviceServiceDto.Service.GetCharacteristicsForUuidAsync(characteristicUuid);
            return new GattCharacteristicsResultDto() { Result = result };
        }
    }

    [ExcludeFromCodeCoverage]
    internal class GattReadResultDto : IGattReadResultDto
    {
        private GattReadResult _result;

        public GattReadResult Result
        {
            get
            {
                return _result;
            }
            // Copies Status and Value from the new result at assignment. Assigning null throws a
            // NullReferenceException. Later changes to Status or Value do not reach the wrapped
            // result.
            set
            {
                _result = value;
                Status = _result.Status;
                Value = _result.Value;
            }
        }

        public GattCommunicationStatus Status { get; set; }

        public IBuffer Value { get; set; }
    }

    [ExcludeFromCodeCoverage]
    internal class GattValueChangedEventArgsDto : IGattValueChangedEventArgsDto
    {
        private GattValueChangedEventArgs _gattValueChangedEventArgs;

        public IBuffer CharacteristicValue { get; set; }

        public GattValueChangedEventArgs GattValueChangedEventArgs
        {
            get
            {
                return _gattValueChangedEventArgs;
            }
            // CharacteristicValue is a snapshot taken at assignment. Assigning null throws a
            // NullReferenceException.
            set
            {
                _gattValueChangedEventArgs = value;
                CharacteristicValue = _gattValueChangedEventArgs.CharacteristicValue;
            }
        }
    }
}
