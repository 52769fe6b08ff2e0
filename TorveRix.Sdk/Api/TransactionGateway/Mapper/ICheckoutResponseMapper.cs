/*
 * Converts the gateway's Json checkout response into the Dto CheckoutResponse; qualified names
 * separate the same-named types.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Checkout;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface ICheckoutResponseMapper
    {
        Dto.CheckoutResponse FromApi (Json.Checkout.CheckoutResponse transactionCheckoutResponse);
    }
}
