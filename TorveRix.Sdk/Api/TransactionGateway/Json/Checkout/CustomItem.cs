/*
 * JSON line item, with the amount sent as a string.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Checkout
{
    internal class CustomItem
    {
        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore leaves the vat_id key out entirely when VatId is null, instead
        /// of sending null.
        /// </summary>
        [JsonProperty("vat_id", NullValueHandling = NullValueHandling.Ignore)]
        public ulong? VatId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
