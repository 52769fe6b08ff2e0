/*
 * One bank account of the merchant, copied field by field from the API response. The setters are
 * internal, so only the SDK fills it, and CreatedAt keeps the response's offset.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class MerchantProfileBankAccount
    {
        public string BankCode { get; internal set; }
        public string AccountNumber { get; internal set; }
        public string AccountHolderName { get; internal set; }
        public string Status { get; internal set; }
        public bool Primary { get; internal set; }
        public DateTimeOffset CreatedAt { get; internal set; }
        public string BankName { get; internal set; }
    }
}
