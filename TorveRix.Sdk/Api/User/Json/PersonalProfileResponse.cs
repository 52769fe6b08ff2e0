/*
 * JSON shape of the personal profile, read from first_name, last_name and complete; an absent
 * complete key reads as false.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class PersonalProfileResponse
    {
        [JsonProperty("first_name")]
        public string FirstName { get; set; }
        [JsonProperty("last_name")]
        public string LastName { get; set; }
        [JsonProperty("complete")]
        public bool Complete { get; set; }
    }
}
