/*
 * JSON form of a checkout sent to the gateway: amounts travel as strings rather than numbers, and
 * the start time and time zone are sent as separate strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Checkout
{
    internal class CheckoutRequest
    {
        /// <summary>
        /// This property is internal, but the JsonProperty attribute makes Newtonsoft serialize it
        /// anyway.
        /// </summary>
        [JsonProperty("custom_items")]
        internal List<CustomItem> CustomItems { get; set; }

        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("tip_amount")]
        public string TipAmount { get; set; }

        [JsonProperty("vat_amount")]
        public string VatAmount { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("tz")]
        public string Tz { get; set; }

        [JsonProperty("client_transaction_id")]
        public string ClientTransactionId { get; set; }

        [JsonProperty("client_start_time")]
        public string ClientStartTime { get; set; }
    }
}
