/*
 * Turns caller OAuthCredentials into a password-grant AuthenticationRequest by copying the client,
 * user and affiliate fields one to one.
 */
using TorveRix.Sdk.Api.Authentication.OAuth;

namespace TorveRix.Sdk.Api.Authentication.Json {
    internal class AuthenticationRequestMapper : IAuthenticationRequestMapper
    {
        /// <inheritdoc />
        public AuthenticationRequest FromOAuthCredentials(OAuthCredentials oAuthCredentials)
        {
            // The affiliate fields stay null unless SetAffiliate was called on the credentials.
            // RefreshToken is left unset for this grant.
            return new AuthenticationRequest
            {
                GrantType = AuthenticationRequestGrantType.Password,
                ClientId = oAuthCredentials.ClientId,
                ClientSecret = oAuthCredentials.ClientSecret,
                Username = oAuthCredentials.Username,
                Password = oAuthCredentials.Password,
                AffiliateApplication = oAuthCredentials.AffiliateApplication,
                AffiliateKey = oAuthCredentials.AffiliateKey
            };
        }
    }
}
