/*
 * Converts the public Dto checkout request into the Json checkout request; qualified names
 * separate the two same-named types.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Checkout;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface ICheckoutRequestMapper
    {
        Json.Checkout.CheckoutRequest ToApi (Dto.CheckoutRequest transactionCheckoutRequest);
    }
}
