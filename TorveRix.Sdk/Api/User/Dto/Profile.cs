/*
 * Top-level profile returned by UserService; each part is null when the response had none, and
 * only the SDK sets them.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class Profile
    {
        public AccountProfile Account { get; internal set; }
        public PersonalProfile Personal { get; internal set; }
        public MerchantProfile Merchant { get; internal set; }
        public List<SignupFlow> SignupFlows { get; internal set; }
    }
}
