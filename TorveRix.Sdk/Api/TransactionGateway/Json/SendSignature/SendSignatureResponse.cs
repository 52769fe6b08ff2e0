/*
 * Reply to a signature send, carrying the same transaction result shape under result.
 */
using Newtonsoft.Json;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature
{
    internal class SendSignatureResponse
    {
        [JsonProperty("result")]
        public TransactionResultResponse Result { get; set; }

    }
}
