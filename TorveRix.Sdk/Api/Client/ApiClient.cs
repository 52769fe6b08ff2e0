/*
 * Sends JSON requests over HTTP with Flurl to the api and transaction gateway base URLs from
 * IServiceConfiguration. AuthenticateAsync posts credentials without a bearer token and builds an
 * OAuthAccessToken from the reply. SetOAuthToken stores a token on the instance, and every other
 * request method requires that token, throwing ArgumentNullException when it is missing. The
 * JSON-RPC methods have JsonRpcService wrap the request, then post the result to TxgServiceUrl
 * through the url overload of DoPostRequestAsync. Requests and responses pass to
 * ApiTransactionLogger with false before the call and true after it.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Shared.Date;
using TorveRix.Sdk.Shared.Diagnostics;
using Unity;
using Flurl;
using Flurl.Http;

namespace TorveRix.Sdk.Api.Client {

    /// <summary>
    /// Wrapper class for Api calls
    /// </summary>
    internal class ApiClient : IApiClient {

        private const string Tag = "ApiClient";

        [Dependency]
        public IJsonRpcService JsonRpcService { get; set; }

        private readonly IClock _clock;
        private readonly ILogger _logger;
        private readonly IServiceConfiguration _serviceConfiguration;

        /// <summary>
        /// Mutable state shared by every caller of this instance. The last SetOAuthToken call
        /// decides which token later requests send.
        /// </summary>
        private OAuthAccessToken _oAuthAccessToken;

        public ApiClient(IClock clock, ILogger logger, IServiceConfiguration serviceConfiguration) {
            _clock = clock;
            _logger = logger;
            _serviceConfiguration = serviceConfiguration;
        }

        /// <inheritdoc/>
        public async Task<OAuthAccessToken> AuthenticateAsync(string oAuthPath, uint expirationTimeSafetyPeriodSeconds, AuthenticationRequest credentials) {
            // The path is required, while an empty credential object is not checked beyond null.
            if (String.IsNullOrEmpty(oAuthPath))
                throw new ArgumentNullException(nameof(oAuthPath));
            if (credentials == null)
                throw new ArgumentNullException(nameof(credentials));

            ApiTransactionLogger.LogJsonPost(_serviceConfiguration.ApiServiceUrl, oAuthPath, credentials, false);

            _logger.Debug(Tag, "Requesting OAuth authentication");

            // No bearer token is attached, because this call is what obtains one.
            var response = 
                await _serviceConfiguration.ApiServiceUrl
                    .AppendPathSegment(oAuthPath)
                    .PostJsonAsync(credentials)
                    .ReceiveJson<AuthenticationResponse>();

            _logger.Debug(Tag, $"Received OAuth authentication response: {response}");

            ApiTransactionLogger.LogJsonPost(_serviceConfiguration.ApiServiceUrl, oAuthPath, response, true);
            // The client id and secret are copied from the request so that a later refresh can
            // reuse them. The constructor throws when the reply lacks either token.
            return new OAuthAccessToken(response.AccessToken, response.RefreshToken, _clock.ExpiresInSecondsToDateTimeOffset(response.ExpiresIn, expirationTimeSafetyPeriodSeconds), credentials.ClientId, credentials.ClientSecret);
        }

        /// <inheritdoc/>
        public IApiClient SetOAuthToken(OAuthAccessToken oAuthAccessToken) {
            // Returns this instance so that a request call can be chained directly after it.
            _oAuthAccessToken = oAuthAccessToken;
            return this;
        }

        /// <inheritdoc/>
        public async Task<TRsp> DoPostRequestAsync<TRsp, TRqt>(string path, TRqt request) {
            // Defaults the base URL to ApiServiceUrl.
            return await DoPostRequestAsync<TRsp, TRqt>(_serviceConfiguration.ApiServiceUrl, path, request);
        }

        /// <inheritdoc/>
        public async Task<TRsp> DoPostRequestAsync<TRsp, TRqt>(string url, string path, TRqt request) {
            // Guards every authenticated call, so SetOAuthToken must have been called first.
            if (_oAuthAccessToken == null)
                throw new ArgumentNullException(nameof(_oAuthAccessToken));

            ApiTransactionLogger.LogJsonPost(url, path, request, false);

            // Sends the stored access token as an Authorization bearer header.
            var response =
                await url
                    .AppendPathSegment(path)
                    .WithOAuthBearerToken(_oAuthAccessToken.AccessToken)
                    .PostJsonAsync(request)
                    .ReceiveJson<TRsp>();

            ApiTransactionLogger.LogJsonPost(url, path, response, true);

            return response;
        }

        /// <inheritdoc/>
        public async Task<TRsp> DoPostJsonRpcRequestAsync<TRsp, TRqt>(string path, string method, TRqt request) {
            if (_oAuthAccessToken == null)
                throw new ArgumentNullException(nameof(_oAuthAccessToken));

            // Adds only the accesstoken field, with no device, reader or location data.
            var jsonRpcRequest = JsonRpcService.GetJsonRpcAuthenticatedRequest(method, _oAuthAccessToken, request);
            
            // The envelope is an anonymous object, so it is posted as object to the transaction
            // gateway URL.
            return await DoPostRequestAsync<TRsp, object>(_serviceConfiguration.TxgServiceUrl, path, jsonRpcRequest);
        }

        /// <inheritdoc/>
        public async Task<TRsp> DoPostJsonRpcRequestAsync<TRsp, TRqt>(ICardReader cardReader, string path, string method, TRqt request, 
                                                                        System.Collections.Generic.List<CommandResponse> commandResponses = null) {
            if (_oAuthAccessToken == null)
                throw new ArgumentNullException(nameof(_oAuthAccessToken));

            // Builds the full identity envelope, which queries the card reader before anything is
            // sent.
            var jsonRpcRequest = await JsonRpcService.GetJsonRpcBasicIdentityRequest(cardReader, method, _oAuthAccessToken, request, commandResponses);

            return await DoPostRequestAsync<TRsp, object>(_serviceConfiguration.TxgServiceUrl, path, jsonRpcRequest);
        }

        /// <inheritdoc/>
        public async Task<TRsp> DoGetRequestAsync<TRsp>(string path) {
            // Delegates with a null request, so no request object supplies query parameters.
            return await DoGetRequestAsync<TRsp>(path, null);
        }

        /// <inheritdoc/>
        public async Task<TRsp> DoGetRequestAsync<TRsp>(string path, object request) {
            if (_oAuthAccessToken == null)
                throw new ArgumentNullException(nameof(_oAuthAccessToken));

            ApiTransactionLogger.LogJsonGet(_serviceConfiguration.ApiServiceUrl, path, request, false);

            // SetQueryParams turns the request object's properties into query-string parameters.
            var response =
                await _serviceConfiguration.ApiServiceUrl
                    .AppendPathSegment(path)
                    .SetQueryParams(request)
                    .WithOAuthBearerToken(_oAuthAccessToken.AccessToken)
                    .GetJsonAsync<TRsp>();
            
            ApiTransactionLogger.LogJsonGet(_serviceConfiguration.ApiServiceUrl, path, response, true);

            return response;
        }
    }
}
