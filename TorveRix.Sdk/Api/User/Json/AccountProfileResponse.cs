/*
 * JSON shape of the account object; Newtonsoft.Json reads the "username" key into Username.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class AccountProfileResponse
    {
        [JsonProperty("username")]
        public string Username { get; set; }
    }
}
