using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;
using System.Collections.Generic;

namespace TorveRix.Sdk.Api.Client
{
    /// <summary>
    /// Interface for the http client that performs requests to the TorveRix API.
    /// </summary>
    internal interface IApiClient
    {
        Task<OAuthAccessToken> AuthenticateAsync(
                string oAuthPath,
                uint expirationTimeSafetyPeriodSeconds,
                AuthenticationRequest credentials
        );

        IApiClient SetOAuthToken(OAuthAccessToken oAuthAccessToken);

        /// <summary>
        /// Perform a POST request with specily URL.
        /// </summary>
        /// <typeparam name="TRsp">Response type</typeparam>
        /// <typeparam name="TRqt">Request type</typeparam>
        /// <param name="url">String URL which in include path and parameters.</param>
        /// <param name="path">Additional path for the url.</param>
        /// <param name="request">Request object which will be serialized in JSON.</param>
        /// <returns>Task with the response of type TRsp.</returns>
        Task<TRsp> DoPostRequestAsync<TRsp, TRqt>(string url, string path, TRqt request);

        /// <summary>
        /// Perform a HTTP POST request with body set to request.
        /// </summary>
        /// <typeparam name="TRsp">Response object type.</typeparam>
        /// <typeparam name="TRqt">Request object type.</typeparam>
        /// <param name="path">Path/endpoint for the request.</param>
        /// <param name="request">Request object.</param>
        /// <returns>
        /// Task with the response of type TRsp object. The response is null if it cannot be deserialized.
        /// </returns>
        Task<TRsp> DoPostRequestAsync<TRsp, TRqt>(string path, TRqt request);

        Task<TRsp> DoPostJsonRpcRequestAsync<TRsp, TRqt>(string path, string method, TRqt request);

        Task<TRsp> DoPostJsonRpcRequestAsync<TRsp, TRqt>(
            ICardReader cardReader,
            string path,
            string method,
            TRqt request,
            List<CommandResponse> commandResponses = null
        );

        /// <summary>
        /// Perform a HTTP GET request.
        /// </summary>
        /// <typeparam name="TRsp">Response object type.</typeparam>
        /// <param name="path">Path/endpoint for the request.</param>
        /// <returns>
        /// Task with the response of type TRsp object. The response is null if it cannot be deserialized.
        /// </returns>
        Task<TRsp> DoGetRequestAsync<TRsp>(string path);

        /// <summary>
        /// Perform a HTTP GET request.
        /// </summary>
        /// <typeparam name="TRsp">Response object type.</typeparam>
        /// <param name="path">Path/endpoint for the request.</param>
        /// <param name="request">Request object.</param>
        /// <returns>
        /// Task with the response of type TRsp object. The response is null if it cannot be deserialized.
        /// </returns>
        Task<TRsp> DoGetRequestAsync<TRsp>(string path, object request);
    }
}
