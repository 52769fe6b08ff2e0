/*
 * Values for the grant_type field of an authentication request.
 */
namespace TorveRix.Sdk.Api.Authentication.Json {

    internal class AuthenticationRequestGrantType {

        public const string Password = "password";
        public const string RefreshToken = "refresh_token";
    }
}
