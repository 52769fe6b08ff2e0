using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to Dto objects for
    /// TransactionDetail.
    /// </summary>
    internal interface ITransactionDetailsMapper
    {
        /// <summary>
        /// Maps a GetDetailsResponse API object to a single TransactionDetails DTO object.
        /// </summary>
        /// <param name="transaction">The object to convert.</param>
        /// <returns>A TransactionDetails DTO object.</returns>
        TransactionDetails FromApiResponse(GetDetailsResponse transaction);
    }
}
