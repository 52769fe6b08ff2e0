/*
 * JSON shape of one bank account, with each snake_case key mapped to its property and created_at
 * read into a DateTimeOffset. A key missing from the JSON leaves its property at the default, such
 * as null for strings and false for primary.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.User.Json
{
    [ExcludeFromCodeCoverage]
    class MerchantProfileBankAccountResponse
    {
        [JsonProperty("bank_code")]
        public string BankCode { get; set; }
        [JsonProperty("account_number")]
        public string AccountNumber { get; set; }
        [JsonProperty("account_holder_name")]
        public string AccountHolderName { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("primary")]
        public bool Primary { get; set; }
        [JsonProperty("created_at")]
        public DateTimeOffset CreatedAt { get; set; }
        [JsonProperty("bank_name")]
        public string BankName { get; set; }
    }
}
