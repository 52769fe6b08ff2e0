using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionLink.
    /// </summary>
    internal interface ITransactionLinkMapper
    {
        /// <summary>
        /// Maps a LinkResponse API object to a single TransactionLink DTO object.
        /// </summary>
        /// <param name="link">The object to convert.</param>
        /// <returns>A TransactionLink DTO object.</returns>
        TransactionLink FromApiResponse(LinkResponse link);

        /// <summary>
        /// Maps a list of LinkResponse API object to a list of TransactionLink DTO object.
        /// </summary>
        /// <param name="links">The links to convert.</param>
        /// <returns>The list of converted TransactionLink DTO objects.</returns>
        List<TransactionLink> FromListApiResponse(List<LinkResponse> links);
    }
}
