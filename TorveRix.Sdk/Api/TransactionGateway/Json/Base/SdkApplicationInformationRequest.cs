/*
 * JSON body describing the SDK by id, version and target SDK version, all sent as strings.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Base
{
    internal class SdkApplicationInformationRequest
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("target_sdk_version")]
        public string TargetSdkVersion { get; set; }
    }
}
