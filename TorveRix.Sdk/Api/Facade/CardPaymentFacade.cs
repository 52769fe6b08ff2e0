/*
 * Starts EMV card payments on a card reader found by one of three lookups: the default USB reader,
 * a USB reader matched by serial port name, or a Bluetooth reader matched by id, name and reader
 * type. Each public payment method resolves the reader through the reader finder and throws
 * InvalidOperationException when it gets null. Otherwise it hands the reader, signature callback,
 * cancellation token and checkout request to the shared private StartTransactionAsync. Progress is
 * reported through events on the EMV payment object, which callers wire up with
 * AssignCallbackFunctions; handlers attached after a payment starts miss events already raised.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.Transaction;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.EventArgs;
using TorveRix.Sdk.Api.User;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Device.Facade.Dto;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Connection;
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Api.Facade
{
    internal class CardPaymentFacade : ICardPaymentFacade
    {
        private readonly IReaderFinder _readerFinder;
        private readonly IEmvPayment _emvPayment;

        public CardPaymentFacade(IReaderFinder readerFinder, IEmvPayment emvPayment)
        {
            _readerFinder = readerFinder;
            _emvPayment = emvPayment;
        }

        /// <summary>
        /// Copies TransactionCode, IsStop, ProcessingStatus and ProcessingMessage from the EMV
        /// start result into the public response; the result's TransactionId and Reader are not
        /// carried over.
        /// </summary>
        private async Task<StartCardTransactionResponse> StartTransactionAsync(ICardReader cardReader,
            IEmvPaymentSignatureCallback signatureCallback, CancellationToken cancelPaymentToken, CheckoutRequest request)
        {
            StartResponse emvResult = await _emvPayment.StartAsync(cardReader,
                signatureCallback, cancelPaymentToken, request);
            return new StartCardTransactionResponse
            {
                TransactionCode = emvResult.TransactionCode,
                IsStop = emvResult.IsStop,
                ProcessingStatus = emvResult.ProcessingStatus,
                ProcessingMessage = emvResult.ProcessingMessage
            };
        }

        /// <summary>
        /// Uses +=, so each call adds the three handlers without removing earlier ones; calling it
        /// twice with the same handlers makes each fire twice.
        /// </summary>
        public void AssignCallbackFunctions(EventHandler<PaymentFinishingEventArgs> paymentFinishing,
            EventHandler<ReaderNotificationReceivedEventArgs> paymentReaderNotificationReceived,
            EventHandler<PaymentStatusChangedEventArgs> paymentStatusChanged)
        {
            _emvPayment.Finishing += paymentFinishing;
            _emvPayment.ReaderNotificationReceived += paymentReaderNotificationReceived;
            _emvPayment.StatusChanged += paymentStatusChanged;
        }

        public async Task<StartCardTransactionResponse> MakePaymentUsingDefaultUsbReaderAsync(
            IEmvPaymentSignatureCallback signatureCallback, CancellationToken cancelPaymentToken,
            CheckoutRequest request)
        {
            ICardReader cardReader = await _readerFinder.GetDefaultUsbReader();

            // A null reader ends the payment here, before the EMV payment is started.
            if (cardReader == null)
                throw new InvalidOperationException("No USB devices found");

            return await StartTransactionAsync(cardReader, signatureCallback,
                cancelPaymentToken, request);
        }

        public async Task<StartCardTransactionResponse> MakePaymentUsingUsbReaderAsync(Device.Facade.Dto.SerialDeviceInformation serialDeviceInformation,
            IEmvPaymentSignatureCallback signatureCallback, CancellationToken cancelPaymentToken,
            CheckoutRequest request)
        {
            // Only PortName is copied into the reader connection's own SerialDeviceInformation
            // type, which is a separate type from the facade DTO of the same name.
            ICardReader cardReader = await _readerFinder.GetReaderBySerialDeviceInformation(new Device.Reader.Connection.SerialDeviceInformation()
            {
                PortName = serialDeviceInformation.PortName
            });

            if (cardReader == null)
                throw new InvalidOperationException("No USB devices found");

            return await StartTransactionAsync(cardReader, signatureCallback,
                cancelPaymentToken, request);
        }

        public async Task<StartCardTransactionResponse> MakePaymentUsingBluetoothReaderAsync(
            CardReaderInformation readerInformation,
            IEmvPaymentSignatureCallback signatureCallback, CancellationToken cancelPaymentToken,
            CheckoutRequest request)
        {
            // The lookup gets Id and Name wrapped in a DeviceInformationDto, with the reader type
            // passed as a separate argument.
            ICardReader cardReader = await _readerFinder.GetBluetoothReaderByDeviceInformation(new DeviceInformationDto()
            {
                Id = readerInformation.Id,
                Name = readerInformation.Name,
            }, readerInformation.CardReaderType);

            if (cardReader == null)
                throw new InvalidOperationException("No Bluetooth AIR devices found");

            return await StartTransactionAsync(cardReader, signatureCallback,
                cancelPaymentToken, request);
        }
    }
}
