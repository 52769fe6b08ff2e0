using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// status field.
    /// </summary>
    internal interface ITransactionStatusMapper
    {
        /// <summary>
        /// Maps a list of TransactionStatus DTOs to string collection.
        /// </summary>
        /// <param name="statuses">The DTO collection</param>
        /// <returns>The collection of strings</returns>
        List<string> ListToString(List<TransactionStatus> statuses);

        /// <summary>
        /// Maps a string to a TransactionStatus.
        /// </summary>
        /// <param name="status">The transaction status as a string</param>
        /// <returns>The TransactionStatus DTO</returns>
        TransactionStatus? FromString(string status);
    }
}
