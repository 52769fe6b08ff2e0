using System;

namespace TorveRix.Sdk.Api.User.Dto
{
    /// <summary>
    /// Flag enum of parameters to include when getting a user profile
    /// </summary>
    [Flags]
    public enum GetProfileInclude
    {
        /// <summary>
        /// Bit flags that can be combined, so VatRates | SignupFlows is 5.
        /// </summary>
        None = 0,
        VatRates = 0x1,
        BankAccounts = 0x2,
        SignupFlows = 0x4
    }
}
