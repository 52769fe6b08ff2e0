using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionLocation.
    /// </summary>
    internal interface ITransactionLocationMapper
    {
        /// <summary>
        /// Maps a LocationResponse API object to a TransactionLocation DTO object.
        /// </summary>
        /// <param name="location">The object to convert.</param>
        /// <returns>A TransactionLocation DTO object.</returns>
        TransactionLocation FromApiResponse(LocationResponse location);
    }
}
