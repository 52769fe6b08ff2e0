/*
 * Converts VAT rate JSON objects into public VatRate values, copying id, description, ordering and
 * rate unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class VatRateResponseMapper : IVatRateResponseMapper
    {
        public List<VatRate> FromListVatRatesResponse(List<VatRateResponse> response)
        {
            // A null list gives null, not an empty list. Otherwise each element is mapped in
            // order, and a null element passes through as null.
            return response?.Select(FromVatRatesResponse).ToList();
        }

        public VatRate FromVatRatesResponse(VatRateResponse response)
        {
            if (response == null)
                return null;

            return new VatRate()
            {
                Id = response.Id,
                Description = response.Description,
                Ordering = response.Ordering,
                Rate = response.Rate
            };
        }
    }
}
