/*
 * JSON shape of one signup flow; name, state and id are all read as strings.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class SignupFlowResponse
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
