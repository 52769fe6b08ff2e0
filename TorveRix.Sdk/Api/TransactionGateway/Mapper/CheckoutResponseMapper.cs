/*
 * Pulls the checkout id and app out of the nested result of a gateway checkout response.
 */
namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class CheckoutResponseMapper : ICheckoutResponseMapper
    {
        public Dto.CheckoutResponse FromApi(Json.Checkout.CheckoutResponse transactionCheckoutResponse)
        {
            // A missing response, result or checkout each give null instead of an exception.
            var checkout = transactionCheckoutResponse?.Result?.Checkout;
            if (checkout == null) return null;

            return new Dto.CheckoutResponse
            {
                Id = checkout.Id,
                App = checkout.App
            };
        }
    }
}
