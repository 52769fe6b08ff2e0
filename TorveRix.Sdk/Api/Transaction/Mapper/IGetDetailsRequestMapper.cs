using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert DTO object to API objects.
    /// </summary>
    internal interface IGetDetailsRequestMapper
    {
        /// <summary>
        /// Maps a <see cref="GetDetailsRequest"/> object to a dictionary ready to use in the GET request.
        /// </summary>
        Dictionary<string, object> ToGetRequestDictionary(GetDetailsRequest request);
    }
}
