/*
 * Exercises authentication and profile calls of TorveRixService against the stub server shared
 * through the "Backend" collection fixture. Most tests take an already authenticated service from
 * BackendFixture.AuthenticatedServiceAsync. The failure cases build a bare TorveRixService, so no
 * token exists yet. The expiry test changes the server's token lifetime, which every test in the
 * collection shares, and sets it back before going on. Profile tests check that optional sections
 * stay null unless GetProfileInclude flags ask for them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.User.Dto;
using Xunit;

namespace TorveRix.Tests
{
    [Collection("Backend")]
    public class AccountTests
    {
        /// <summary>
        /// xUnit hands every class in the collection the same fixture instance, so server settings
        /// changed through it are seen by later tests.
        /// </summary>
        private readonly BackendFixture _backend;

        public AccountTests(BackendFixture backend)
        {
            _backend = backend;
        }

        [Fact]
        public async Task AuthenticateGivesAnAccessToken()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            var token = await service.Authentication.GetOAuthAccessTokenAsync();

            Assert.False(string.IsNullOrEmpty(token.AccessToken));
            Assert.True(token.ExpirationTime > DateTimeOffset.Now);
        }

        [Fact]
        public async Task AccessTokenBeforeAuthenticateFails()
        {
            // A fresh service has never authenticated, so it has no token to return and the call
            // throws InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => new TorveRixService().Authentication.GetOAuthAccessTokenAsync());
        }

        [Fact]
        public async Task WrongPasswordGets401()
        {
            // The server rejects the wrong password with HTTP 401, which Flurl surfaces as
            // FlurlHttpException carrying the status code.
            var ex = await Assert.ThrowsAsync<FlurlHttpException>(() => new TorveRixService().Authentication.AuthenticateAsync(_backend.Credentials("wrong")));

            Assert.Equal(401, ex.StatusCode);
        }

        [Fact]
        public async Task ExpiredTokenIsRefreshed()
        {
            // A token issued while this is 1 expires one second later; the 1200 ms delay below
            // passes that point, so the next GetOAuthAccessTokenAsync must refresh.
            _backend.Server.ExpiresInSeconds = 1;
            var service = await _backend.AuthenticatedServiceAsync();
            // Set back before the refresh, so the refreshed token and the tokens of later tests on
            // the shared server last 3600 seconds.
            _backend.Server.ExpiresInSeconds = 3600;
            var expired = await service.Authentication.GetOAuthAccessTokenAsync();
            await Task.Delay(1200);

            var refreshed = await service.Authentication.GetOAuthAccessTokenAsync();

            Assert.NotEqual(expired.AccessToken, refreshed.AccessToken);
            // Shows that a protected endpoint accepts the refreshed token.
            Assert.NotNull(await service.User.GetPersonalProfileAsync());
        }

        [Fact]
        public async Task RefreshTokenGivesANewAccessTokenOnce()
        {
            var service = await _backend.AuthenticatedServiceAsync();
            var before = await service.Authentication.GetOAuthAccessTokenAsync();
            var refreshToken = await service.Authentication.GetRefreshTokenAsync();

            await service.Authentication.RefreshTokenAsync(refreshToken);

            Assert.NotEqual(before.AccessToken, (await service.Authentication.GetOAuthAccessTokenAsync()).AccessToken);
            // Sending the same refresh token a second time fails, so each refresh token works only
            // once.
            await Assert.ThrowsAsync<FlurlHttpException>(() => service.Authentication.RefreshTokenAsync(refreshToken));
        }

        [Fact]
        public async Task OneTimeTokensAreNew()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            var first = await service.Authentication.GetOneTimeTokenAsync();
            var second = await service.Authentication.GetOneTimeTokenAsync();

            Assert.False(string.IsNullOrEmpty(first.OneTimePasswordToken));
            // Two consecutive requests must give two different one-time tokens.
            Assert.NotEqual(first.OneTimePasswordToken, second.OneTimePasswordToken);
        }

        [Fact]
        public async Task ProfileWithoutIncludeHasNoExtras()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            var profile = await service.User.GetProfileAsync();

            Assert.Equal("merchant@shop.example", profile.Account.Username);
            Assert.Equal("Corner Shop Ltd", profile.Merchant.CompanyName);
            // With no include flags, VatRates and SignupFlows are left out and stay null.
            Assert.Null(profile.Merchant.VatRates);
            Assert.Null(profile.SignupFlows);
        }

        [Fact]
        public async Task ProfileWithIncludeAddsThem()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            // Both flags are combined with | so a single request adds both sections.
            var profile = await service.User.GetProfileAsync(GetProfileInclude.VatRates | GetProfileInclude.SignupFlows);

            Assert.Equal(new[] { 0.2m, 0.05m }, profile.Merchant.VatRates.Select(v => v.Rate));
            // BankAccounts stays null because no flag asked for it, even though the merchant
            // endpoint below does return it.
            Assert.Null(profile.Merchant.BankAccounts);
            Assert.Equal("onboarding", profile.SignupFlows.Single().Name);
        }

        [Fact]
        public async Task PersonalProfile()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            var personal = await service.User.GetPersonalProfileAsync();

            // First and last name come back as separate fields; joining them checks both at once.
            Assert.Equal("Alex Morgan", personal.FirstName + " " + personal.LastName);
        }

        [Fact]
        public async Task MerchantProfileHasBankAccountsWithoutVatRates()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            var merchant = await service.User.GetMerchantProfileAsync();

            Assert.Equal("GB", merchant.Address.Country);
            Assert.Equal("Example Bank", merchant.BankAccounts.Single().BankName);
            // The merchant endpoint returns bank accounts but leaves VAT rates null.
            Assert.Null(merchant.VatRates);
        }
    }
}
