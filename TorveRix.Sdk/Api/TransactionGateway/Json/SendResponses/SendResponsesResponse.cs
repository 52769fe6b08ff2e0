/*
 * Wraps under result the same transaction result shape that StartResponseMapper.FromApi reads.
 */
using Newtonsoft.Json;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses
{
    internal class SendResponsesResponse
    {
        [JsonProperty("result")]
        public TransactionResultResponse Result { get; set; }
    }
}
