/*
 * JSON body that names the server transaction by tx_id.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses
{
    internal class SendResponsesRequest
    {
        [JsonProperty("tx_id")]
        public string ServerTransactionId { get; set; }
    }
}
