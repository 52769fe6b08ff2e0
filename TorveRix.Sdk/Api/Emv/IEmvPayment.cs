using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.EventArgs;
using TorveRix.Sdk.Device.Reader;
using System;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;

namespace TorveRix.Sdk.Api.Emv
{
    /// <summary>
    /// Passed to StartAsync so the payment can obtain a signature; the send-signature stage
    /// receives the same callback.
    /// </summary>
    public interface IEmvPaymentSignatureCallback
    {
        /// <summary>
        /// Awaited by the payment when it needs a signature; ITransactionSignatureMapper turns the
        /// result into the send-signature request.
        /// </summary>
        Task<TransactionSignature> GetSignature();
    }

    /// <summary>
    /// Interface for a card payment.
    ///
    /// Selected phases of a transaction are made available by public api
    /// </summary>
    internal interface IEmvPayment
    {
        // Selected phase event forwarded to public api observers
        event EventHandler<PaymentStatusChangedEventArgs> StatusChanged;
        // Selected phase event forwarded to public api observers
        event EventHandler<ReaderNotificationReceivedEventArgs> ReaderNotificationReceived;
        // Selected phase event forwarded to public api observers
        event EventHandler<PaymentFinishingEventArgs> Finishing;

        // Payment phase that can be waited for
        Task<StartResponse> StartAsync(
            ICardReader cardReader,
            IEmvPaymentSignatureCallback signatureCallback,
            CancellationToken cancelPaymentToken,
            CheckoutRequest request
        );
    }
}
