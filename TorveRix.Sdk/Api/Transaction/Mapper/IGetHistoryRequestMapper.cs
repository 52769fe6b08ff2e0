using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert DTO object to API objects.
    /// </summary>
    internal interface IGetHistoryRequestMapper
    {
        /// <summary>
        /// Maps a <see cref="GetHistoryRequest"/> object to a dictionary ready to use in the GET request.
        /// </summary>
        /// <param name="request">The request object to get.</param>
        Dictionary<string, object> ToGetRequestDictionary(GetHistoryRequest request);
    }
}
