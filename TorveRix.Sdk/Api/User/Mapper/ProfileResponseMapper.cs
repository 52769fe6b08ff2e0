/*
 * Assembles the public Profile from the top-level JSON response by handing each part to its own
 * mapper. The four sub-mappers are injected by Unity as properties after construction. Each
 * returns null for a null part, so a response without signup_flows gives a Profile whose
 * SignupFlows is null.
 */
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;
using Unity;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class ProfileResponseMapper : IProfileResponseMapper
    {
        [Dependency] public IAccountProfileResponseMapper AccountProfileResponseMapper { get; set; }
        [Dependency] public IPersonalProfileResponseMapper PersonalProfileResponseMapper { get; set; }
        [Dependency] public IMerchantProfileResponseMapper MerchantProfileResponseMapper { get; set; }
        [Dependency] public ISignupFlowResponseMapper SignupFlowResponseMapper { get; set; }

        public Profile FromProfileResponse(ProfileResponse response)
        {
            if (response == null)
                return null;

            return new Profile
            {
                Account = AccountProfileResponseMapper.FromAccountProfileResponse(response.Account),
                Personal = PersonalProfileResponseMapper.FromPersonalProfileResponse(response.Personal),
                Merchant = MerchantProfileResponseMapper.FromMerchantProfileResponse(response.Merchant),
                SignupFlows = SignupFlowResponseMapper.FromListSignupFlowResponse(response.SignupFlows)
            };
        }
    }
}
