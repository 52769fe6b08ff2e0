/*
 * Public merchant profile filled by the SDK's mapper; the setters are internal, so callers can
 * only read it. Its lists are null when the response has none.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class MerchantProfile
    {
        public string CompanyName { get; internal set; }
        public List<VatRate> VatRates { get; internal set; }
        public MerchantAddress Address { get; internal set; }
        public List<MerchantProfileBankAccount> BankAccounts { get; internal set; }
        public bool Complete { get; internal set; }
    }
}
