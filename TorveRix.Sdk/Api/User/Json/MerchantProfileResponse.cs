/*
 * JSON shape of the merchant profile. vat_rates, address and bank_accounts hold nested response
 * types. Each one stays null when its key is absent or null, and the mappers pass that on as null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class MerchantProfileResponse
    {
        [JsonProperty("company_name")]
        public string CompanyName { get; set; }
        [JsonProperty("vat_rates")]
        public List<VatRateResponse> VatRates { get; set; }
        [JsonProperty("address")]
        public MerchantAddressResponse Address { get; set; }
        [JsonProperty("bank_accounts")]
        public List<MerchantProfileBankAccountResponse> BankAccounts { get; set; }
        [JsonProperty("complete")]
        public bool Complete { get; set; }
    }
}
