/*
 * Middle layer of the checkout reply, holding the checkout object.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Checkout
{
    internal class CheckoutResultResponse
    {
        [JsonProperty("checkout")]
        public CheckoutResultCheckoutResponse Checkout { get; set; }
    }
}
