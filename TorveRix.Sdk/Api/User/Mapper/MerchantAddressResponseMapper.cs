/*
 * Copies the address JSON object into the public MerchantAddress. A null input gives null, so an
 * absent address leaves MerchantProfile.Address null.
 */
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class MerchantAddressResponseMapper : IMerchantAddressResponseMapper
    {
        public MerchantAddress FromMerchantAddressResponse(MerchantAddressResponse response)
        {
            if (response == null)
                return null;

            return new MerchantAddress()
            {
                Country = response.Country
            };
        }
    }
}
