/*
 * Pairs a server transaction id with the reader's command responses, each of which holds a success
 * flag and raw bytes.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal class SendResponsesRequest
    {
        public string ServerTransactionId { get; set; }
        public List<CommandResponse> CommandResponses { get; set; }
    }
}
