using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;

namespace TorveRix.Sdk.Api.Authentication.Mapper {

    /// <summary>
    /// Keeps the wire shape apart from the public OneTimeToken, whose setter is internal.
    /// </summary>
    internal interface IOneTimeTokenResponseMapper {

        /// <param name="oneTimeToken">One time token to map</param>
        /// <returns>OneTimeToken mapped from OneTimeTokenResponse</returns>
        OneTimeToken FromOneTimeTokenResponse(OneTimeTokenResponse oneTimeToken);
    }
}
