/*
 * JSON body for starting a transaction, with the checkout nested inside it.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Start
{
    internal class StartRequest
    {
        [JsonProperty("checkout")]
        public StartCheckoutRequest Checkout { get; set; }
    }
}
