using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.OAuth;

namespace TorveRix.Sdk.Api.Authentication {

    /// <summary>
    /// Interface for the authentication service
    /// </summary>
    internal interface IAuthenticationService {

        /// <summary>
        /// Sends an OAuth authentication request to the api
        /// </summary>
        /// <param name="credentials">The credentials to be used to request an access token</param>
        /// <returns>Asynchronous task</returns>
        Task AuthenticateAsync(AuthenticationRequest credentials);

        /// <summary>
        /// Returns the current access token. This method will refresh the access token if it has expired.
        /// The call is thread safe, so all calls to this will block until any refreshes are complete.
        /// You should never call AuthenticateAsync directly once you have called it once at the start.
        /// </summary>
        /// <returns>OAuthAccessToken object</returns>
        Task<OAuthAccessToken> GetOAuthAccessTokenAsync();

        /// <summary>
        /// Sends a request to refresh the access token
        /// </summary>
        /// <returns>Asynchronous task</returns>
        Task RefreshTokenAsync(OAuthRefreshToken oAuthRefreshToken);

        /// <summary>
        /// Gets a request to get a one time password token
        /// </summary>
        /// <returns>OneTimeToken object</returns>
        Task<OneTimeToken> GetOneTimeTokenAsync();
    }
}
