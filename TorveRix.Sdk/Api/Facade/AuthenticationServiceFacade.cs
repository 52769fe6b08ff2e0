/*
 * Exposes authentication operations by forwarding each call to the injected authentication
 * service. Only two methods do extra work: AuthenticateAsync first turns the caller's OAuth
 * credentials into a service request through the request mapper, and GetRefreshTokenAsync fetches
 * the current access token and converts it into a refresh token through the token mapper. The
 * other calls pass their arguments and results through unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.Transaction;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.User;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Device.Facade.Dto;
using TorveRix.Sdk.Device.Reader.Connection;

namespace TorveRix.Sdk.Api.Facade
{
    internal class AuthenticationServiceFacade : IAuthenticationServiceFacade
    {
        private readonly IAuthenticationRequestMapper _authenticationRequestMapper;
        private readonly IOAuthAccessTokenMapper _oAuthAccessTokenMapper;
        private readonly IAuthenticationService _authenticationService;

        public AuthenticationServiceFacade(IAuthenticationRequestMapper authenticationRequestMapper,
            IOAuthAccessTokenMapper oAuthAccessTokenMapper, IAuthenticationService authenticationService)
        {
            _authenticationRequestMapper = authenticationRequestMapper;
            _oAuthAccessTokenMapper = oAuthAccessTokenMapper;
            _authenticationService = authenticationService;
        }

        public async Task AuthenticateAsync(OAuthCredentials oAuthCredentials)
        {
            // Mapping runs before the awaited call, so an exception thrown by the mapper surfaces
            // before any request reaches the authentication service.
            AuthenticationRequest request = _authenticationRequestMapper.FromOAuthCredentials(oAuthCredentials);
            await _authenticationService.AuthenticateAsync(request);
        }

        /// <summary>
        /// The refresh token is derived from whatever access token the service returns at that
        /// moment, and the mapper receives that token as it is.
        /// </summary>
        public async Task<OAuthRefreshToken> GetRefreshTokenAsync()
            => _oAuthAccessTokenMapper.ToOAuthRefreshToken(await _authenticationService.GetOAuthAccessTokenAsync());

        public async Task RefreshTokenAsync(OAuthRefreshToken oAuthRefreshToken)
        {
            await _authenticationService.RefreshTokenAsync(oAuthRefreshToken);
        }

        public async Task<OneTimeToken> GetOneTimeTokenAsync()
            => await _authenticationService.GetOneTimeTokenAsync();

        public async Task<OAuthAccessToken> GetOAuthAccessTokenAsync()
            => await _authenticationService.GetOAuthAccessTokenAsync();
    }
}
