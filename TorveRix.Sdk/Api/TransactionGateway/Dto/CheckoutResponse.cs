/*
 * Internal Id and App pair, the same fields as the checkout JSON result.
 */
namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal class CheckoutResponse
    {
        public string Id;
        public string App;
    }
}
