/*
 * Identifies the checkout to start by its id and app.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Start
{
    internal class StartCheckoutRequest
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("app")]
        public string App { get; set; }
    }
}
