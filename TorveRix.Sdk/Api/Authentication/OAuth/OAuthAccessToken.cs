/*
 * Immutable record of an issued token, together with the client id and secret that obtained it, so
 * a refresh can be sent without the original user credentials.
 */
using System;

namespace TorveRix.Sdk.Api.Authentication.OAuth {

    /// <summary>
    /// Object for holding access token details
    /// </summary>
    public class OAuthAccessToken {

        public string AccessToken { get; }
        public string RefreshToken { get; }
        /// <summary>
        /// Absolute expiry that GetOAuthAccessTokenAsync compares against the clock.
        /// </summary>
        public DateTimeOffset ExpirationTime { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }

        /// <exception cref="ArgumentNullException">If any of the parameters are null or empty</exception>
        internal OAuthAccessToken(string accessToken, string refreshToken, DateTimeOffset expirationTime, string clientId, string clientSecret) {
            // Each string must be non-empty. A reply that lacks access_token or refresh_token
            // therefore makes ApiClient.AuthenticateAsync throw here. The expiration time is not
            // checked.
            if (String.IsNullOrEmpty(accessToken))
                throw new ArgumentNullException(nameof(accessToken));
            if (String.IsNullOrEmpty(refreshToken))
                throw new ArgumentNullException(nameof(refreshToken));
            if (String.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));
            if (String.IsNullOrEmpty(clientSecret))
                throw new ArgumentNullException(nameof(clientSecret));

            AccessToken = accessToken;
            RefreshToken = refreshToken;
            ClientId = clientId;
            ClientSecret = clientSecret;
            ExpirationTime = expirationTime;
        }
    }
}
