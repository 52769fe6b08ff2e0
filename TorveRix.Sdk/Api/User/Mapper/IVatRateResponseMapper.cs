/*
 * Converts VAT rate responses from the user API into Dto VatRate objects, either one at a time or
 * as a whole list.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    internal interface IVatRateResponseMapper
    {
        List<VatRate> FromListVatRatesResponse(List<VatRateResponse> response);
        VatRate FromVatRatesResponse(VatRateResponse response);
    }
}
