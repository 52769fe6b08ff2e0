namespace TorveRix.Sdk.Api.Authentication.OAuth {

    /// <summary>
    /// Class for mapping access tokens to refresh tokens
    /// </summary>
    internal class OAuthAccessTokenMapper : IOAuthAccessTokenMapper {

        /// <inheritdoc/>
        public OAuthRefreshToken ToOAuthRefreshToken(OAuthAccessToken accessToken) {
            // Reuses this token's client id and secret. They already passed the same non-empty
            // checks, so the refresh token constructor accepts them.
            return new OAuthRefreshToken(accessToken.RefreshToken, accessToken.ClientId, accessToken.ClientSecret);
        }
    }
}
