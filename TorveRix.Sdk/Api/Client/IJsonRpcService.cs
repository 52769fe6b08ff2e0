using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.Client
{
    /// <summary>
    /// Builds JSON-RPC request bodies as plain objects. Only the basic-identity variant is
    /// asynchronous and takes the card reader, and its commandResponses defaults to null.
    /// GetJsonRpcRequest takes params already in JObject form, while the other two take an
    /// arbitrary request object.
    /// </summary>
    internal interface IJsonRpcService
    {
        /// <param name="cardReader">The associated card reader information</param>
        /// <param name="method">The method to perform</param>
        /// <param name="oAuthAccessToken">The OAuth access token</param>
        /// <param name="request">The request</param>
        /// <param name="commandResponses">Any command responses</param>
        /// <returns>A serialised request</returns>
        Task<object> GetJsonRpcBasicIdentityRequest(ICardReader cardReader, string method, OAuthAccessToken oAuthAccessToken, object request, List<CommandResponse> commandResponses = null);
        
        /// <param name="method">The method to perform</param>
        /// <param name="oAuthAccessToken">The OAuth access token</param>
        /// <param name="request">The request</param>
        /// <returns>A serialised request</returns>
        object GetJsonRpcAuthenticatedRequest(string method, OAuthAccessToken oAuthAccessToken, object request);

        /// <param name="method">The method to perform</param>
        /// <param name="oAuthAccessToken">The OAuth access token</param>
        /// <param name="requestParams">The params for the request</param>
        /// <returns>A serialised request</returns>
        object GetJsonRpcRequest(string method, OAuthAccessToken oAuthAccessToken, JObject requestParams);
    }
}
