using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    /// <summary>
    /// Interface for ProfileResponse mapper.
    /// </summary>
    internal interface IProfileResponseMapper
    {
        /// <summary>
        /// Maps Api object to Dto object.
        /// </summary>
        /// <param name="response">The Api object to map from.</param>
        /// <returns>The mapped Dto object.</returns>
        Profile FromProfileResponse(ProfileResponse response);
    }
}
