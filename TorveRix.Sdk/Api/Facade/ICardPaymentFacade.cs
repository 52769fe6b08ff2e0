using System;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.EventArgs;
using TorveRix.Sdk.Device.Facade.Dto;

namespace TorveRix.Sdk.Api.Facade
{
    /// <summary>
    /// Describes facade/api methods related to initiating card payments. 
    /// Public api surface
    /// </summary>
    public interface ICardPaymentFacade
    {
        /// <summary>
        /// Starts a new card transaction without any additional interaction with the TorveRix backend, using default USB reader
        /// </summary>
        /// <param name="signatureCallback">Signature callback object</param>
        /// <param name="cancelPaymentToken">Cancellation token to cancel card transaction</param>
        /// <param name="request">Transaction details</param>
        Task<StartCardTransactionResponse> MakePaymentUsingDefaultUsbReaderAsync(
            IEmvPaymentSignatureCallback signatureCallback,
            CancellationToken cancelPaymentToken,
            CheckoutRequest request);

        /// <summary>
        /// Starts a new card transaction without any additional interaction with the TorveRix backend, using a USB reader
        /// </summary>
        /// <param name="serialDeviceInformation">SerialDeviceInformation object</param>
        /// <param name="signatureCallback">Callback interface for anyone who want to get notified for the signature</param>
        /// <param name="cancelPaymentToken">Cancellation token to cancel card transaction</param>
        /// <param name="request">Transaction details</param>
        Task<StartCardTransactionResponse> MakePaymentUsingUsbReaderAsync(
            SerialDeviceInformation serialDeviceInformation,
            IEmvPaymentSignatureCallback signatureCallback,
            CancellationToken cancelPaymentToken,
            CheckoutRequest request);

        /// <summary>
        /// Starts a new card transaction without any additional interaction with the TorveRix backend, using a bluetooth reader
        /// </summary>
        /// <param name="readerInformation">CardReaderInformation object</param>
        /// <param name="signatureCallback">Callback interface for anyone who want to get notified for the signature</param>
        /// <param name="cancelPaymentToken">Cancellation token to cancel card transaction</param>
        /// <param name="request">Transaction details</param>
        Task<StartCardTransactionResponse> MakePaymentUsingBluetoothReaderAsync(
            CardReaderInformation readerInformation,
            IEmvPaymentSignatureCallback signatureCallback,
            CancellationToken cancelPaymentToken,
            CheckoutRequest request);

        /// <summary>
        /// Callback for changes in the phase of a card transaction
        /// </summary>
        /// <param name="paymentFinishing"><see cref="EventHandler"/>Finishing phase eventhandler</param>
        /// <param name="paymentReaderNotificationReceived">
        /// <see cref="EventHandler"/>ReaderNotificationReceived event handler
        /// </param>
        /// <param name="paymentStatusChanged"><see cref="EventHandler"/>StatusChanged event handler</param>
        void AssignCallbackFunctions(
            EventHandler<PaymentFinishingEventArgs> paymentFinishing,
            EventHandler<ReaderNotificationReceivedEventArgs> paymentReaderNotificationReceived,
            EventHandler<PaymentStatusChangedEventArgs> paymentStatusChanged);
    }
}
