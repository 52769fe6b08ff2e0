/*
 * Top-level JSON shape of the profile response. Two parts have C# names that differ from their
 * keys: personal_profile fills Personal and merchant_profile fills Merchant.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class ProfileResponse
    {
        [JsonProperty("account")]
        public AccountProfileResponse Account { get; set; }
        [JsonProperty("personal_profile")]
        public PersonalProfileResponse Personal { get; set; }
        [JsonProperty("merchant_profile")]
        public MerchantProfileResponse Merchant { get; set; }
        [JsonProperty("signup_flows")]
        public List<SignupFlowResponse> SignupFlows { get; set; }
    }
}
