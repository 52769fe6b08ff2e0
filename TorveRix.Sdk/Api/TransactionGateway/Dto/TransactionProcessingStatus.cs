/*
 * Holds the gateway processing status strings for a transaction in progress and for one awaiting a
 * signature.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal static class TransactionProcessingStatus
    {
        public const string InProgress = "transaction_progress";
        public const string WaitSignature = "signature";
    }
}
