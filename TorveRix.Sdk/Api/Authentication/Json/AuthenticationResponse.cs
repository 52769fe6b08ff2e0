/*
 * Reply body of the OAuth token endpoint, which ApiClient deserializes and turns into an
 * OAuthAccessToken.
 */
using System;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Authentication.Json {
    internal class AuthenticationResponse {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// Token lifetime in seconds; ApiClient converts it into an absolute ExpirationTime through
        /// the clock.
        /// </summary>
        [JsonProperty("expires_in")]
        public uint ExpiresIn { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }
        
        /// <summary>
        /// Shows each token as *** when it is present and as empty when it is absent, so ApiClient
        /// can log the response without writing token values.
        /// </summary>
        public override string ToString ()
                => $"access_token={(String.IsNullOrEmpty(AccessToken) ? "" : "***")}, " + 
                   $"refresh_token={(String.IsNullOrEmpty(RefreshToken) ? "" : "***")}, " +
                   $"token_type={TokenType}, " +
                   $"expires_in={ExpiresIn}, " +
                   $"scope={Scope}";
    }
}
