using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionCard.
    /// </summary>
    internal interface ITransactionCardMapper
    {
        /// <summary>
        /// Maps a CardResponse API object to a single TransactionCard DTO object.
        /// </summary>
        /// <param name="card">The object to convert.</param>
        /// <returns>A TransactionCard DTO.</returns>
        TransactionCard FromApiResponse(CardResponse card);
    }
}
