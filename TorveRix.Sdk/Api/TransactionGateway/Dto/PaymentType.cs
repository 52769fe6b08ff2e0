using System;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    /// <summary>
    /// Enum presenting acceptable transaction payment types. POST Transaction/Gateway/Checkout payment_type parameter
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// The explicit value is what the payment_type parameter carries, so it must not be
        /// renumbered.
        /// </summary>
        CreditCard = 8 
    }
}
