/*
 * Carries the PaymentResult to handlers of the EMV payment's Finishing event; only SDK code can
 * construct it.
 */
using System;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.EventArgs
{
    public sealed class PaymentFinishingEventArgs : System.EventArgs
    {
        public PaymentResult Result { get; }

        internal PaymentFinishingEventArgs(PaymentResult result)
        {
            Result = result;
        }
    }
}
