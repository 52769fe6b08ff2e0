using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects.
    /// </summary>
    internal interface IGetHistoryResponseMapper
    {
        /// <summary>
        /// Maps a <see cref="GetHistoryResponse"/> API object to a list of TransactionHistory DTO object.
        /// </summary>
        /// <param name="response">The response object to convert</param>
        /// <returns>
        /// A <see cref="TransactionHistoryList"/> DTO object.
        /// </returns>   
        TransactionHistoryList ToTransactionHistoryList(GetHistoryResponse response);
    }
}
