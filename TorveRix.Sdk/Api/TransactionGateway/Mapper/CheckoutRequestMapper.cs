/*
 * Turns the SDK checkout request into the JSON checkout request. Decimals and the start time are
 * formatted as invariant-culture strings, and custom items go to the injected CustomItemMapper.
 */
using System.Globalization;
using Unity;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class CheckoutRequestMapper : ICheckoutRequestMapper
    {
        /// <summary>
        /// Set by Unity property injection; ToApi fails if it was never set.
        /// </summary>
        [Dependency]
        public ICustomItemMapper CustomItemMapper { get; set; }

        public Json.Checkout.CheckoutRequest ToApi(Dto.CheckoutRequest transactionCheckoutRequest)
        {
            // A null request maps to null instead of throwing.
            if (transactionCheckoutRequest == null) return null;

            // Amounts use format 0.00 in the invariant culture, so 12.5 becomes 12.50 in any
            // locale. Tz is the zzz offset string of the start time, such as +02:00, and
            // ClientStartTime is the same time in round-trip ISO 8601 form.
            return new Json.Checkout.CheckoutRequest
            {
                CustomItems = CustomItemMapper.ToListApi(transactionCheckoutRequest.CustomItems),
                Amount = transactionCheckoutRequest.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                TipAmount = transactionCheckoutRequest.TipAmount.ToString("0.00", CultureInfo.InvariantCulture),
                VatAmount = transactionCheckoutRequest.VatAmount.ToString("0.00", CultureInfo.InvariantCulture),
                Currency = transactionCheckoutRequest.Currency,
                Tz = transactionCheckoutRequest.StartTime.ToString("zzz", CultureInfo.InvariantCulture),
                ClientTransactionId = transactionCheckoutRequest.TransactionId,
                ClientStartTime = transactionCheckoutRequest.StartTime.ToString("o", CultureInfo.InvariantCulture)
            };
        }
    }
}
