/*
 * The checkout's id and app, as read from result.checkout in the reply.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Checkout
{
    internal class CheckoutResultCheckoutResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("app")]
        public string App { get; set; }
    }
}
