/*
 * JSON body that sends a signature for the transaction named by tx_id, nested as tx.signature.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature
{
    internal class SendSignatureRequest
    {
        [JsonProperty("tx_id")]
        public string ServerTransactionId { get; set; }

        [JsonProperty("tx")]
        public SendSignatureTransactionRequest Transaction { get; set; }
    }
}
