using TorveRix.Sdk.Api.Authentication.OAuth;

namespace TorveRix.Sdk.Api.Authentication.Json {
    /// <summary>
    /// Converts the public OAuthCredentials into the internal token request body.
    /// </summary>
    internal interface IAuthenticationRequestMapper {
        /// <param name="oAuthCredentials">Credentials to map</param>
        /// <returns>Authentication request mapped from credentials</returns>
        AuthenticationRequest FromOAuthCredentials(OAuthCredentials oAuthCredentials);
    }
}
