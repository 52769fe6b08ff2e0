using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionDetailsEvent.
    /// </summary>
    internal interface ITransactionDetailsEventMapper
    {
        /// <summary>
        /// Maps a single EventResponse API object to a single TransactionDetailsEvent DTO object.
        /// </summary>
        /// <param name="apiTransactionEvent">The object to convert.</param>
        /// <returns>A TransactionDetailsEvent DTO object.</returns>
        TransactionDetailsEvent FromApiResponse(EventResponse apiTransactionEvent);

        /// <summary>
        /// Maps a list of EventResponse API objects to a List TransactionDetailsEvent DTO objects.
        /// </summary>
        /// <param name="transactionEvents">The objects to convert.</param>
        /// <returns>A List of TransactionDetailsEvent DTO objects.</returns>
        List<TransactionDetailsEvent> FromListApiResponse(List<EventResponse> transactionEvents);
    }
}
