/*
 * Device enumeration record holding an id, a display name and a read-only map of named properties.
 */
using System.Collections.Generic;

namespace TorveRix.Sdk.Shared
{
    internal interface IDeviceInformationDto
    {
        string Id { get; set; }
        string Name { get; set; }
        IReadOnlyDictionary<string, object> Properties { get; }
    }
}
