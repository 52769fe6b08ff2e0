/*
 * Reply of the one-time token endpoint, where the token arrives under the otpToken key.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Authentication.Json {

    [ExcludeFromCodeCoverage]
    internal class OneTimeTokenResponse {

        [JsonProperty("otpToken")]
        public string OneTimePasswordToken { get; set; }
    }
}
