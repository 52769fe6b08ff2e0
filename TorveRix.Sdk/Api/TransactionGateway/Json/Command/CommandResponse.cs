/*
 * Command result for the gateway; JsonProperty makes the internal properties serialize, and the
 * bytes are written as base64.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Command
{
    internal class CommandResponse
    {
        [JsonProperty("is_successful")]
        internal bool IsSuccessful { get; set; }

        [JsonProperty("response")]
        internal byte[] Response { get; set; }
    }
}
