/*
 * Fetches the signed-in user's profile data from the API: the personal profile, the merchant
 * profile, or the whole profile with optional extra parts. Each call awaits an OAuth access token
 * from the authentication service and sets it on the API client with SetOAuthToken. It then sends
 * a GET on the client that call returns and turns the JSON response into public types with the
 * matching mapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;
using TorveRix.Sdk.Api.User.Mapper;

namespace TorveRix.Sdk.Api.User
{
    class UserService : IUserService
    {
        /// <summary>
        /// The two sub-profile paths are built from this one; for example, the personal profile
        /// path is /v0.1/me/personal-profile.
        /// </summary>
        public const string ProfilePath = "/v0.1/me";
        public const string PersonalProfilePath = ProfilePath + "/personal-profile";
        public const string MerchantProfilePath = ProfilePath + "/merchant-profile";

        private readonly IApiClient _apiClient;
        private readonly IAuthenticationService _authenticationService;
        private readonly IPersonalProfileResponseMapper _personalProfileMapper;
        private readonly IMerchantProfileResponseMapper _merchantProfileMapper;
        private readonly IProfileResponseMapper _profileMapper;
        private readonly IGetProfileIncludeMapper _getProfileIncludeMapper;

        public UserService(
            IApiClient apiClient,
            IAuthenticationService authenticationService,
            IPersonalProfileResponseMapper personalProfileMapper,
            IMerchantProfileResponseMapper merchantProfileMapper,
            IProfileResponseMapper profileMapper,
            IGetProfileIncludeMapper getProfileIncludeMapper
        )
        {
            _apiClient = apiClient;
            _authenticationService = authenticationService;
            _personalProfileMapper = personalProfileMapper;
            _merchantProfileMapper = merchantProfileMapper;
            _profileMapper = profileMapper;
            _getProfileIncludeMapper = getProfileIncludeMapper;
        }

        public async Task<PersonalProfile> GetPersonalProfileAsync()
        {
            // Sent without a query dictionary, unlike the full profile request.
            var response = await _apiClient
                .SetOAuthToken(await _authenticationService.GetOAuthAccessTokenAsync())
                .DoGetRequestAsync<PersonalProfileResponse>(PersonalProfilePath);
            
            return _personalProfileMapper.FromPersonalProfileResponse(response);
        }
        
        public async Task<MerchantProfile> GetMerchantProfileAsync()
        {
            var response = await _apiClient
                .SetOAuthToken(await _authenticationService.GetOAuthAccessTokenAsync())
                .DoGetRequestAsync<MerchantProfileResponse>(MerchantProfilePath);

            return _merchantProfileMapper.FromMerchantProfileResponse(response);
        }

        public async Task<Profile> GetProfileAsync()
        {
            // Same as asking for GetProfileInclude.None, so the request goes out with an empty
            // dictionary.
            return await GetProfileAsync(GetProfileInclude.None);
        }

        public async Task<Profile> GetProfileAsync(GetProfileInclude include)
        {
            // The dictionary always exists, and it gains one "include[]" entry only when the
            // include mapper returns a list. Example: GetProfileInclude.BankAccounts gives
            // include[] = ["bank_accounts"], while None leaves the dictionary empty.
            var request = new Dictionary<string, object>();
            var queryList = _getProfileIncludeMapper.ToGetQueryList(include);
            if (queryList != null)
                request.Add("include[]", queryList);

            var response = await _apiClient
                .SetOAuthToken(await _authenticationService.GetOAuthAccessTokenAsync())
                .DoGetRequestAsync<ProfileResponse>(ProfilePath, request);

            // A null response gives a null Profile.
            return _profileMapper.FromProfileResponse(response);
        }
    }
}
