/*
 * JSON body describing the device by name, system name, model, system version and uuid, all
 * strings sent under snake_case keys.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Base
{
    internal class DeviceInformationRequest
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("system_name")]
        public string SystemName { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("system_version")]
        public string SystemVersion { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }
    }
}
