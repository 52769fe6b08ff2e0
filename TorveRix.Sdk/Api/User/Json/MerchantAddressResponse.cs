/*
 * JSON shape of the merchant address; the "country" key maps to Country.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class MerchantAddressResponse
    {
        [JsonProperty("country")]
        public string Country { get; set; }
    }
}
