using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// PayoutPlan.
    /// </summary>
    internal interface ITransactionPayoutPlanMapper
    {
        /// <summary>
        /// Maps a string to a TransactionPayoutPlan.
        /// </summary>
        /// <param name="payoutPlan">The payout plan as a string</param>
        /// <returns>The TransactionPayoutPlan DTO</returns>
        TransactionPayoutPlan? FromString(string payoutPlan);
    }
}
