/*
 * Copies the one-time password token from the JSON reply into the public OneTimeToken.
 */
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;

namespace TorveRix.Sdk.Api.Authentication.Mapper {

    internal class OneTimeTokenResponseMapper : IOneTimeTokenResponseMapper {

        /// <inheritdoc/>
        public OneTimeToken FromOneTimeTokenResponse(OneTimeTokenResponse oneTimeToken) {
            // A null response produces null rather than an exception.
            if (oneTimeToken == null)
                return null;

            return new OneTimeToken {
                OneTimePasswordToken = oneTimeToken.OneTimePasswordToken
            };
        }
    }
}
