namespace TorveRix.Sdk.Api.Authentication.OAuth {

    /// <summary>
    /// Interface for mapping access tokens to refresh tokens
    /// </summary>
    internal interface IOAuthAccessTokenMapper {

        /// <param name="accessToken">Access token to map</param>
        /// <returns>Access token mapped to a refresh token</returns>
        OAuthRefreshToken ToOAuthRefreshToken(OAuthAccessToken accessToken);
    }
}
