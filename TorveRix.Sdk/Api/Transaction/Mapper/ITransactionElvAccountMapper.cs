using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionElvAccount.
    /// </summary>
    internal interface ITransactionElvAccountMapper
    {
        /// <summary>
        /// Maps an ElvAccountResponse API object to a single TransactionElvAccount DTO object.
        /// </summary>
        /// <param name="elvAccount">The object to the convert</param>
        /// <returns>A TransactionElvAccount DTO object.</returns>
        TransactionElvAccount FromApiResponse(ElvAccountResponse elvAccount);
    }
}
