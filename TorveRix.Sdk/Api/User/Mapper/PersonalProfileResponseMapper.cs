/*
 * Copies the personal profile JSON object, with its names and completion flag, into the public
 * PersonalProfile. A null input returns null, which UserService passes straight to its caller.
 */
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class PersonalProfileResponseMapper : IPersonalProfileResponseMapper
    {
        public PersonalProfile FromPersonalProfileResponse(PersonalProfileResponse response)
        {
            if (response == null)
                return null;

            return new PersonalProfile()
            {
                Complete = response.Complete,
                FirstName = response.FirstName,
                LastName = response.LastName
            };
        }
    }
}
