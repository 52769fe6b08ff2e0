using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.Client
{
    internal interface IJsonRpcService
    {
        object GetJsonRpcAuthenticatedRequest(
            string method,
            OAuthAccessToken oAuthAccessToken,
            object request
        );

        System.Threading.Tasks.Task<object> GetJsonRpcBasicIdentityRequest(
            ICardReader cardReader,
            string method,
            OAuthAccessToken oAuthAccessToken,
            object request,
            List<CommandResponse> commandResponses = null
        );

        object GetJsonRpcRequest(string method, OAuthAccessToken oAuthAccessToken, JObject requestParams);
    }
}
