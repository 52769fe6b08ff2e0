/*
 * JSON body describing the calling application by id, version and version name, serialized under
 * snake_case keys.
 */
using System;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Base
{
    internal class ApplicationInformationRequest
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("version_name")]
        public string VersionName { get; set; }
    }
}
