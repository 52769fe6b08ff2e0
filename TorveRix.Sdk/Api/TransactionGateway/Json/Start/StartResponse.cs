/*
 * Start reply; its result is the TransactionResultResponse that StartResponseMapper.FromApi maps.
 */
using Newtonsoft.Json;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Start
{
    internal class StartResponse
    {
        [JsonProperty("result")]
        public TransactionResultResponse Result { get; set; }
    }
}
