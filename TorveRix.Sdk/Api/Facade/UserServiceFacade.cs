/*
 * Gives callers the user's profile, personal profile and merchant profile by awaiting the matching
 * method on the injected user service, with no mapping or caching in between.
 */
using System;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User;
using TorveRix.Sdk.Device.Facade.Dto;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.Transaction;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.Facade
{
    internal class UserServiceFacade : IUserServiceFacade
    {
        private readonly IUserService _userService;

        public UserServiceFacade(IUserService userService)
        {
            _userService = userService;
        }

        /// <summary>
        /// Without an include argument this calls the service's parameterless overload, so whatever
        /// the profile contains by default is decided there, not here.
        /// </summary>
        public async Task<Profile> GetProfileAsync() => await _userService.GetProfileAsync();

        public async Task<Profile> GetProfileAsync(GetProfileInclude include) =>
            await _userService.GetProfileAsync(include);

        public async Task<PersonalProfile> GetPersonalProfileAsync() => await _userService.GetPersonalProfileAsync();

        public async Task<MerchantProfile> GetMerchantProfileAsync() => await _userService.GetMerchantProfileAsync();
    }
}
