using System;

namespace TorveRix.Sdk.Api.Authentication.OAuth {

    /// <summary>
    /// Object for holding OAuth refresh token details
    /// </summary>
    public class OAuthRefreshToken {

        public string RefreshToken { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }

        /// <exception cref="ArgumentNullException">If any of the parameters are null or empty</exception>
        public OAuthRefreshToken(string refreshToken, string clientId, string clientSecret) {
            // Same rule as OAuthAccessToken: null or empty values throw ArgumentNullException, so
            // a refresh request always carries a token and client credentials.
            if (String.IsNullOrEmpty(refreshToken))
                throw new ArgumentNullException(nameof(refreshToken));
            if (String.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));
            if (String.IsNullOrEmpty(clientSecret))
                throw new ArgumentNullException(nameof(clientSecret));

            RefreshToken = refreshToken;
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }
}
