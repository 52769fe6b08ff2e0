/*
 * Request body posted to the OAuth token endpoint, serialized by Newtonsoft.Json under the
 * snake_case names in its JsonProperty attributes.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Authentication.Json {

    [ExcludeFromCodeCoverage]
    internal class AuthenticationRequest {

        /// <summary>
        /// Package value
        /// </summary>
        [JsonProperty("grant_type")]
        public string GrantType { get; set; }

        /// <summary>
        /// Package value
        /// </summary>
        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        /// <summary>
        /// Package value
        /// </summary>
        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        /// <summary>
        /// Filled only by refresh requests built in RefreshTokenAsync; password grants leave it
        /// null.
        /// </summary>
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        
        /// <summary>
        /// Taken from OAuthCredentials, which holds a value here only after SetAffiliate has been
        /// called.
        /// </summary>
        [JsonProperty("affiliate_app")]
        public string AffiliateApplication { get; set; }
        
        [JsonProperty("affiliate_key")]
        public string AffiliateKey { get; set; }
    }
}
