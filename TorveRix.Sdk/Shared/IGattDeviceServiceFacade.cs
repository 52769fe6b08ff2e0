/*
 * Contract for finding characteristics on a service DTO. The string-UUID lookup returns only the
 * list, and the Guid lookup returns both the status and the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TorveRix.Sdk.Shared
{
    internal interface IGattDeviceServiceFacade
    {
        Task<IReadOnlyList<IGattCharacteristicFacade>> GetCharacteristics(string guid, IGattDeviceServiceDto gattDeviceServiceDto);
        Task<IGattCharacteristicsResultDto> GetCharacteristicsForUuid(Guid characteristicUuid, IGattDeviceServiceDto gattDeviceServiceDto);
    }
}
