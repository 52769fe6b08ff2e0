/*
 * Unprotected reader command read from JSON: the base64 cmd value becomes bytes, and app_timeout
 * goes into TimeoutMillis.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Command
{
    internal class UnprotectedCommandResponse
    {
        [JsonProperty("cmd")]
        public byte[] Command { get; set; }

        [JsonProperty("app_timeout")]
        public int TimeoutMillis { get; set; }
    }
}
