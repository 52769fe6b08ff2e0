/*
 * Obtains an OAuth access token through the api client, keeps it, refreshes it once the clock
 * passes its expiration time, and uses it to request a one-time password token. AuthenticateAsync
 * must succeed first, because it stores the token that GetOAuthAccessTokenAsync reads.
 * GetOAuthAccessTokenAsync checks expiry under a semaphore and calls RefreshTokenAsync when
 * needed. RefreshTokenAsync builds a refresh_token grant and sends it back through
 * AuthenticateAsync, which replaces the stored token. GetOneTimeTokenAsync takes the current
 * token, sets it on the shared api client, posts an empty body and maps the reply.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.Mapper;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Shared.Date;
using TorveRix.Sdk.Shared.Diagnostics;
using Unity;

namespace TorveRix.Sdk.Api.Authentication {

    /// <summary>
    /// Class to wrap all authentication api methods
    /// </summary>
    internal class AuthenticationService : IAuthenticationService, IDisposable {

        private const string Tag = "AuthenticationService";

        public const string OAuthPath = "token";
        public const string OneTimeTokenPath = "/one-time-tokens";

        /// <summary>
        /// Passed to the api client, which hands it to the clock together with expires_in when
        /// computing the token's ExpirationTime.
        /// </summary>
        public const int ExpirationTimeSafetyPeriodSeconds = 30;

        /// <summary>
        /// With an initial and maximum count of one, at most one caller checks expiry and refreshes
        /// at a time. WaitOne blocks the thread rather than yielding it.
        /// </summary>
        private readonly Semaphore _tokenSemaphore = new Semaphore(1, 1);
        private readonly IClock _clock;
        private readonly ILogger _logger;
        private readonly IOAuthAccessTokenMapper _oAuthAccessTokenMapper;
        private readonly IApiClient _apiClient;

        /// <summary>
        /// Unity injects this after construction, and GetOneTimeTokenAsync dereferences it, so the
        /// service has to be resolved from the container.
        /// </summary>
        [Dependency]
        public IOneTimeTokenResponseMapper OneTimeTokenResponseMapper { get; set; }

        /// <summary>
        /// Stays null until AuthenticateAsync succeeds. Each successful refresh replaces it, while
        /// a call that throws leaves the previous value in place.
        /// </summary>
        private OAuthAccessToken OAuthAccessToken { get; set; }

        public AuthenticationService(IClock clock, ILogger logger, IOAuthAccessTokenMapper oAuthAccessTokenMapper, IApiClient apiClient) {
            _clock = clock;
            _logger = logger;
            _oAuthAccessTokenMapper = oAuthAccessTokenMapper;
            _apiClient = apiClient;
        }

        /// <inheritdoc/>
        public async Task AuthenticateAsync(AuthenticationRequest credentials) {
            if (credentials == null)
                throw new ArgumentNullException(nameof(credentials));

            OAuthAccessToken = await _apiClient.AuthenticateAsync(OAuthPath, ExpirationTimeSafetyPeriodSeconds, credentials);
        }

        /// <inheritdoc/>
        public async Task<OAuthAccessToken> GetOAuthAccessTokenAsync() {
            if (OAuthAccessToken == null)
                throw new InvalidOperationException($"Call {nameof(AuthenticateAsync)}() first to retrieve an OAuth token");

            _logger.Debug(Tag, $"Token valid until: {OAuthAccessToken.ExpirationTime:s}");

            _tokenSemaphore.WaitOne();
            try {
                // check the token expiry and reauthenticate if necessary
                if (_clock.Now() > OAuthAccessToken.ExpirationTime)
                    await RefreshTokenAsync(_oAuthAccessTokenMapper.ToOAuthRefreshToken(OAuthAccessToken));
            } finally {
                // Released in finally so that a refresh which throws does not keep the semaphore
                // held and block every later caller.
                _tokenSemaphore.Release();
            }
            
            // Read after the lock is released, so it returns whatever token is stored at that
            // moment, which may be one set by another caller's refresh.
            return OAuthAccessToken;
        }

        /// <inheritdoc/>
        public async Task RefreshTokenAsync(OAuthRefreshToken oAuthRefreshToken) {
            // A refresh_token grant sends the client id and secret carried by the expired token
            // instead of a username and password.
            var refreshTokenRequest = new AuthenticationRequest {
                GrantType = AuthenticationRequestGrantType.RefreshToken,
                ClientId = oAuthRefreshToken.ClientId,
                ClientSecret = oAuthRefreshToken.ClientSecret,
                RefreshToken = oAuthRefreshToken.RefreshToken,
            };

            _logger.Info(Tag, "Refreshing access token");

            // Going through AuthenticateAsync stores the new token in OAuthAccessToken, which the
            // log line below reads.
            await AuthenticateAsync(refreshTokenRequest);

            _logger.Debug(Tag, $"New token received. Valid until: {OAuthAccessToken.ExpirationTime:s}");
        }

        /// <inheritdoc/>
        public async Task<OneTimeToken> GetOneTimeTokenAsync() {
            // Get access token to request one time password
            var oAuthAccessToken = await GetOAuthAccessTokenAsync();

            // SetOAuthToken stores the token just checked for expiry on the injected api client
            // and returns that client, so the post is sent with this token.
            var response =
                 await _apiClient
                    .SetOAuthToken(oAuthAccessToken)
                    .DoPostRequestAsync<OneTimeTokenResponse, object>(OneTimeTokenPath, new {});

            // The mapper returns null when the response is null.
            return OneTimeTokenResponseMapper.FromOneTimeTokenResponse(response);
        }

        public void Dispose()
        {
            _tokenSemaphore.Dispose();
        }
    }
}
