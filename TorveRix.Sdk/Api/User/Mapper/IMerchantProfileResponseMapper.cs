using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    /// <summary>
    /// Interface for MerchantProfileResponse mapper.
    /// </summary>
    internal interface IMerchantProfileResponseMapper
    {
        /// <summary>
        /// Maps Api object to Dto object.
        /// </summary>
        /// <param name="response">The Api object to map from.</param>
        /// <returns>The mapped Dto object.</returns>
        MerchantProfile FromMerchantProfileResponse(MerchantProfileResponse response);
    }
}
