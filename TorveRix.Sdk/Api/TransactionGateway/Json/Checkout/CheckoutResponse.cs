/*
 * Outer JSON envelope of a checkout reply; the checkout itself sits under result.checkout.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Checkout
{
    internal class CheckoutResponse
    {
        [JsonProperty("result")]
        public CheckoutResultResponse Result { get; set; }
    }
}
