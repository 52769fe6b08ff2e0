using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.Client {
    /// <summary>
    /// TRsp cannot be inferred from the arguments, so callers write both type arguments, response
    /// type first. The safety period is subtracted from the token lifetime. For example, expires_in
    /// 3600 with a safety period of 60 makes the token count as expired 3540 seconds after issue,
    /// so it is refreshed before the server rejects it. SetOAuthToken returns the same instance so
    /// calls can be chained. The second DoPostRequestAsync overload takes a url alongside the path.
    /// Only the JSON-RPC overload that takes a card reader adds the basic identity parameters. Its
    /// commandResponses argument defaults to null when there are none.
    /// </summary>
    internal interface IApiClient {
        /// <summary>
        /// Performs OAuth authentication
        /// </summary>
        /// <param name="oAuthPath">The path to the OAuth endpoint</param>
        /// <param name="expirationTimeSafetyPeriodSeconds">The time in seconds before expiry to consider a token expired</param>
        /// <param name="credentials">The credentials to use to authenticate against the api</param>
        /// <returns>The OAuth access token</returns>
        Task<OAuthAccessToken> AuthenticateAsync(string oAuthPath, uint expirationTimeSafetyPeriodSeconds, AuthenticationRequest credentials);

        /// <param name="oAuthAccessToken">An OAuth access token</param>
        /// <returns>The current instance (fluent syntax)</returns>
        IApiClient SetOAuthToken(OAuthAccessToken oAuthAccessToken);

        /// <summary>
        /// Posts a request
        /// </summary>
        /// <typeparam name="TRsp">The response type</typeparam>
        /// <typeparam name="TRqt">The request type</typeparam>
        /// <param name="path">The path</param>
        /// <param name="request">The request</param>
        /// <returns>The task promise</returns>
        Task<TRsp> DoPostRequestAsync<TRsp, TRqt>(string path, TRqt request);

        /// <summary>
        /// Posts a request
        /// </summary>
        /// <typeparam name="TRsp">The response type</typeparam>
        /// <typeparam name="TRqt">The request type</typeparam>
        /// <param name="path">The path</param>
        /// <param name="request">The request</param>
        /// <returns>The task promise</returns>
        Task<TRsp> DoPostRequestAsync<TRsp, TRqt>(string url, string path, TRqt request);

        /// <summary>
        /// Posts a request
        /// </summary>
        /// <typeparam name="TRsp">The response type</typeparam>
        /// <typeparam name="TRqt">The request type</typeparam>
        /// <param name="path">The path</param>
        /// <param name="method">The method</param>
        /// <param name="request">The request</param>
        /// <returns>The task promise</returns>
        Task<TRsp> DoPostJsonRpcRequestAsync<TRsp, TRqt>(string path, string method, TRqt request);

        /// <summary>
        /// Posts a JSON-RPC request including the set of basic identity parameters
        /// </summary>
        /// <typeparam name="TRsp">The response type</typeparam>
        /// <typeparam name="TRqt">The request type</typeparam>
        /// <param name="path">The path</param>
        /// <param name="method">The method</param>
        /// <param name="request">The request</param>
        /// <param name="commandResponses">Any command responses</param>
        /// <returns>The task promise</returns>
        Task<TRsp> DoPostJsonRpcRequestAsync<TRsp, TRqt>(ICardReader cardReader, string path, string method, TRqt request, System.Collections.Generic.List<CommandResponse> commandResponses = null);

        /// <summary>
        /// Gets a response
        /// </summary>
        /// <typeparam name="TRsp">The response type</typeparam>
        /// <param name="path">The path</param>
        /// <returns>The task promise</returns>
        Task<TRsp> DoGetRequestAsync<TRsp>(string path);

        /// <summary>
        /// Gets a response
        /// </summary>
        /// <typeparam name="TRsp">The response type</typeparam>
        /// <param name="path">The path</param>
        /// <param name="request">The request</param>
        /// <returns>The task promise</returns>
        Task<TRsp> DoGetRequestAsync<TRsp>(string path, object request);
    }
}
