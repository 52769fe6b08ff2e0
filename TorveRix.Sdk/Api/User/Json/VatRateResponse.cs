/*
 * JSON shape of one VAT rate: id is read into a ulong, rate into a decimal and ordering into an
 * int.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class VatRateResponse
    {
        [JsonProperty("id")]
        public ulong Id { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("rate")]
        public decimal Rate { get; set; }
        [JsonProperty("ordering")]
        public int Ordering { get; set; }
    }
}
