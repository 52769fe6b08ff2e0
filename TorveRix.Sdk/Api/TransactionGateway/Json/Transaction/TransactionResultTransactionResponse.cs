/*
 * Holds the transaction code, which is copied into StartResponse.TransactionCode when present.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Transaction
{
    internal class TransactionResultTransactionResponse
    {
        [JsonProperty("tx_code")]
        public string TransactionCode { get; set; }
    }
}
