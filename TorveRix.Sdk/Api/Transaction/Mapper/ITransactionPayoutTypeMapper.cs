using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// PayoutType.
    /// </summary>
    internal interface ITransactionPayoutTypeMapper
    {
        /// <summary>
        /// Maps a string to a TransactionPayoutType.
        /// </summary>
        /// <param name="payoutType">The payout type as a string</param>
        /// <returns>The TransactionPayoutType DTO</returns>
        TransactionPayoutType? FromString(string payoutType);
    }
}
