using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionEvent.
    /// </summary>
    internal interface ITransactionEventMapper
    {
        /// <summary>
        /// Maps a TransactionEventResponse API object to a single TransactionEvent DTO object.
        /// </summary>
        /// <param name="apiTransactionEvent">The object to convert.</param>
        /// <returns>A TransactionEvent DTO objects.</returns>
        TransactionEvent FromApiResponse(TransactionEventResponse apiTransactionEvent);

        /// <summary>
        /// Maps a list of TransactionEventResponse API objects to a list of TransactionEvent DTO objects.
        /// </summary>
        /// <param name="transactionEvents">The transaction event API objects to convert.</param>
        /// <returns>The list of TransactionEvent DTO objects.</returns>
        List<TransactionEvent> FromListApiResponse(List<TransactionEventResponse> transactionEvents);
    }
}
