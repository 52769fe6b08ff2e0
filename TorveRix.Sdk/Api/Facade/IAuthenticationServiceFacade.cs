/*
 * Public authentication surface over OAuth. One method takes credentials, while the others read
 * the refresh, one-time and access tokens or renew the session from a refresh token.
 */
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.OAuth;

namespace TorveRix.Sdk.Api.Facade
{
    /// <summary>
    /// Interface for an authentication service in the TorveRix API.
    /// </summary>
    public interface IAuthenticationServiceFacade
    {
        Task AuthenticateAsync(OAuthCredentials oAuthCredentials);

        Task<OAuthRefreshToken> GetRefreshTokenAsync();

        Task RefreshTokenAsync(OAuthRefreshToken refreshToken);

        Task<OneTimeToken> GetOneTimeTokenAsync();

        Task<OAuthAccessToken> GetOAuthAccessTokenAsync();
    }
}
