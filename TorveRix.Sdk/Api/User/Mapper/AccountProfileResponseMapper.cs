/*
 * Copies the account JSON object into the public AccountProfile. A null input gives null, so a
 * profile without an account key keeps Account null.
 */
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class AccountProfileResponseMapper : IAccountProfileResponseMapper
    {
        public AccountProfile FromAccountProfileResponse(AccountProfileResponse response)
        {
            if (response == null)
                return null;

            return new AccountProfile()
            {
                Username = response.Username
            };
        }
    }
}
