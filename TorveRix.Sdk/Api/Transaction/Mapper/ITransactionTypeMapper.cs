using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// type field.
    /// </summary>
    internal interface ITransactionTypeMapper
    {
        /// <summary>
        /// Maps a list of TransactionType DTOs to string collection.
        /// </summary>
        /// <param name="transactionTypes">The DTO collection</param>
        /// <returns>The collection of strings</returns>
        List<string> ListToString(List<TransactionType> transactionTypes);

        /// <summary>
        /// Maps a string to a TransactionType.
        /// </summary>
        /// <param name="transactionType">The transaction type as a string</param>
        /// <returns>The TransactionType DTO</returns>
        TransactionType? FromString(string transactionType);
    }
}
