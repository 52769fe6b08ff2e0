using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    /// <summary>
    /// Interface fo mapper from AccountProfileResponse api object to AccountProfile dto object.
    /// </summary>
    internal interface IAccountProfileResponseMapper
    {
        /// <summary>
        /// Maps the API account profile response into the AccountProfile DTO.
        /// </summary>
        AccountProfile FromAccountProfileResponse(AccountProfileResponse response);
    }
}
