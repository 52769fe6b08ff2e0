/*
 * Carries a payment status and an optional message to StatusChanged handlers; both values are
 * fixed at construction.
 */
using System;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.EventArgs
{
    public sealed class PaymentStatusChangedEventArgs : System.EventArgs
    {
        public PaymentStatus Status { get; }

        public string StatusMessage { get; }

        /// <summary>
        /// Leaves StatusMessage null; the two-argument constructor chains here and then sets the
        /// message.
        /// </summary>
        internal PaymentStatusChangedEventArgs(PaymentStatus status)
        {
            Status = status;
        }

        internal PaymentStatusChangedEventArgs(PaymentStatus status, String statusMessage) : this(status)
        {
            StatusMessage = statusMessage;
        }
    }
}
