/*
 * Turns GetProfileInclude flags into the include names sent with a profile request. None gives
 * null, which UserService treats as sending no include entry; otherwise each set flag adds its
 * name in a fixed order.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.User.Dto;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class GetProfileIncludeMapper : IGetProfileIncludeMapper
    {
        public List<string> ToGetQueryList(GetProfileInclude include)
        {
            // Example: VatRates | SignupFlows gives ["vat_rates", "signup_flows"]. A non-None
            // value with none of the three flags gives an empty list.
            if (include == GetProfileInclude.None)
                return null;

            var list = new List<string>();
            if ((include & GetProfileInclude.VatRates) == GetProfileInclude.VatRates)
                list.Add("vat_rates");
            if ((include & GetProfileInclude.BankAccounts) == GetProfileInclude.BankAccounts)
                list.Add("bank_accounts");
            if ((include & GetProfileInclude.SignupFlows) == GetProfileInclude.SignupFlows)
                list.Add("signup_flows");

            return list;
        }
    }
}
