/*
 * Runs one EMV card payment against the transaction gateway and a card reader. StartAsync creates
 * a checkout and starts it, then ProcessCommands hands each gateway reply to the card-wait,
 * signature or command-reply helper until the gateway reports a stop. After that the final
 * protected commands are sent to the reader. Each gateway status is turned into a PaymentStatus
 * through SetStatusFromCheckoutResponse and SetStatus, which raise StatusChanged only on real
 * changes. The server transaction id is shared state: once it is known, a failure becomes a
 * gateway cancel instead of an exception.
 */
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.EventArgs;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Event;
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using ICardStatusResponseConverter = TorveRix.Sdk.Device.Protocol.Emv.Response.Converter.ICardStatusResponseConverter;

namespace TorveRix.Sdk.Api.Emv
{
    internal class EmvPayment : IEmvPayment
    {
        /// <summary>
        /// These status messages are also published by the card-wait and signature helpers through
        /// the setStatus callback.
        /// </summary>
        public const string StatusMessageInsertCard = "insert_card";
        public const string StatusMessagePleaseWait = "please_wait";

        [Unity.Dependency]
        public ITransactionGatewayService TransactionGatewayService { get; set; }

        [Unity.Dependency]
        public IStartResponseMapper StartResponseMapper { get; set; }

        [Unity.Dependency]
        public IEmvPaymentCardWait EmvPaymentCardWait { get; set; }

        [Unity.Dependency]
        public IEmvPaymentSendResponses EmvPaymentSendResponses { get; set; }

        [Unity.Dependency]
        public IEmvPaymentSendSignature EmvPaymentSendSignature { get; set; }

        [Unity.Dependency]
        public ITransactionCommandResponseMapper TransactionCommandResponseMapper { get; set; }

        /// <summary>
        /// ProcessCommands sets this once the start reply is mapped, and StartAsync clears it
        /// first, so the catch block can tell whether there is a server transaction to cancel.
        /// </summary>
        private string _serverTransactionId;

        /// <summary>
        /// Keeps the last non-empty leave-protected-session command seen in the processing loop.
        /// </summary>
        private byte[] LeaveProtectedSessionCommand { get; set; }

        public string StatusMessage { get; private set; }
        public PaymentStatus Status { get; private set; }

        public event EventHandler<PaymentStatusChangedEventArgs> StatusChanged;
        public event EventHandler<ReaderNotificationReceivedEventArgs> ReaderNotificationReceived;
        public event EventHandler<PaymentFinishingEventArgs> Finishing;

        /// <summary>
        /// The unsolicited-message handler is attached before any gateway call, so reader
        /// notifications raised during the whole run are forwarded. Finishing fires after the final
        /// status is published but before the last reader commands are sent.
        /// </summary>
        public async Task<StartResponse> StartAsync(ICardReader cardReader,
            IEmvPaymentSignatureCallback signatureCallback, CancellationToken cancelPaymentToken, CheckoutRequest request)
        {
            // Whatever happens, we're in progress
            SetStatus(PaymentStatus.InProgress);
            _serverTransactionId = null;
            cardReader.UnsolicitedMessageReceived += CardReaderOnUnsolicitedMessageReceived;

            try
            {
                var checkoutCommandResponse =
                    await NegotiateStartTransaction(cardReader, request);
                
                var response = ProcessCommands(cardReader, signatureCallback, cancelPaymentToken, checkoutCommandResponse);
                SetStatusFromCheckoutResponse(response.ProcessingStatus, response.ProcessingMessage);

                OnFinishing(response);

                SendFinalCommandsToReader(cardReader, cancelPaymentToken, response);

                return response;
            }
            catch (Exception ex)
            {
                // A failure before the start reply is mapped has no server transaction to cancel,
                // so it is reported as Error and rethrown. That covers checkout, start or an empty
                // start result.
                if (string.IsNullOrEmpty(_serverTransactionId))
                {
                    SetStatus(PaymentStatus.Error);
                    throw;
                }

                // Task.Wait with the payment token throws OperationCanceledException when the
                // token is cancelled, and that is reported as a user cancel. A faulted helper task
                // arrives wrapped in AggregateException and is reported as unknown.
                var reason = ex is OperationCanceledException ? TransactionCancelRequest.ReasonCancelByUser : TransactionCancelRequest.ReasonUnknown;
                var abortResponse =
                    await TransactionGatewayService.CancelTransactionAsync(_serverTransactionId, reason, cardReader);
                var abortResult = StartResponseMapper.FromApi(abortResponse);
                // A null mapped cancel reply falls to the default case, which yields status Error
                // with the message "Error".
                SetStatusFromCheckoutResponse(abortResult?.ProcessingStatus, abortResult?.ProcessingMessage);
                return abortResult;
            }
            finally
            {
                // Runs on success, on rethrow and on cancel, so the reader connection is closed
                // however the payment ends.
                cardReader.Connection.Dispose();
            }
        }

        private void CardReaderOnUnsolicitedMessageReceived(object sender, UnsolicitedMessageReceivedEventArgs e)
        {
            OnReaderNotificationReceived(e.Message.Notification);
        }

        /// <summary>
        /// Makes two gateway calls in order: Checkout returns an id and app, and Start is called
        /// with exactly those. A missing id or app stops the payment before any server transaction
        /// exists.
        /// </summary>
        private async Task<TransactionGateway.Json.Start.StartResponse> NegotiateStartTransaction(ICardReader cardReader, CheckoutRequest request)
        {
            var checkoutResponse =
                await TransactionGatewayService.Checkout(request, cardReader);
            if (checkoutResponse?.Id == null
                || checkoutResponse.App == null)
            {
                throw new Exception("Error trying to initiate a transaction");
            }

            return await TransactionGatewayService.Start(new TransactionGateway.Json.Start.StartRequest
            {
                Checkout = new TransactionGateway.Json.Start.StartCheckoutRequest
                {
                    Id = checkoutResponse.Id,
                    App = checkoutResponse.App
                }
            }, cardReader);
        }

        /// <summary>
        /// Each iteration publishes the current status, then picks one branch in fixed priority.
        /// Unprotected reader commands mean a card wait; otherwise WaitSignature means a signature;
        /// otherwise protected commands are replayed. The helper's gateway reply is mapped into the
        /// next processingResponse. The loop ends only when the gateway sets IsStop, and that final
        /// reply is returned without being published, leaving StartAsync to set its status.
        /// </summary>
        private StartResponse ProcessCommands(ICardReader cardReader, IEmvPaymentSignatureCallback signatureCallback,
            CancellationToken cancelPaymentToken, TransactionGateway.Json.Start.StartResponse startResponse)
        {
            var processingResponse = StartResponseMapper.FromApi(startResponse?.Result);
            if (processingResponse == null)
            {
                throw new Exception("Failed to negotiate a transaction start");
            }

            // Recorded before the loop, so any later failure, including a cancel during the first
            // helper call, leads to a server-side cancel.
            _serverTransactionId = processingResponse.TransactionId;
            while (!processingResponse.IsStop)
            {
                SetStatusFromCheckoutResponse(processingResponse.ProcessingStatus, processingResponse.ProcessingMessage);

                if (processingResponse.Reader?.LeaveProtectedSessionCommand?.Length > 0)
                {
                    LeaveProtectedSessionCommand = processingResponse?.Reader?.LeaveProtectedSessionCommand;
                }

                if (processingResponse.Reader?.UnprotectedCommands?.Count > 0)
                {
                    // Each helper runs on the thread pool and is waited on synchronously with the
                    // payment token, so a cancel ends the wait even while the helper is still
                    // running.
                    var cardWaitTask = Task.Run(async () => await EmvPaymentCardWait.Handle(cardReader, _serverTransactionId, processingResponse, cancelPaymentToken, SetStatus), cancelPaymentToken);
                    cardWaitTask.Wait(cancelPaymentToken);
                    processingResponse = StartResponseMapper.FromApi(cardWaitTask?.Result?.Result);
                }
                else if (processingResponse.ProcessingStatus.Equals(TransactionProcessingStatus.WaitSignature))
                {
                    var signatureTask = Task.Run(async () => await EmvPaymentSendSignature.Handle(cardReader, signatureCallback, _serverTransactionId, SetStatus), cancelPaymentToken);
                    signatureTask.Wait(cancelPaymentToken);
                    processingResponse = StartResponseMapper.FromApi(signatureTask.Result.Result);
                }
                else
                {
                    var commandTask = Task.Run(async () => await EmvPaymentSendResponses.Handle(cardReader, _serverTransactionId, processingResponse, cancelPaymentToken), cancelPaymentToken);
                    commandTask.Wait(cancelPaymentToken);
                    processingResponse = StartResponseMapper.FromApi(commandTask?.Result?.Result);
                }
            }

            return processingResponse;
        }

        private void SendFinalCommandsToReader(ICardReader cardReader, CancellationToken cancelPaymentToken, StartResponse finalResponse)
        {
            // The stop reply's protected commands are sent one at a time in list order, and each
            // send finishes before the next starts.
            foreach (var command in finalResponse.Reader.ProtectedCommands)
            {
                var cmd = TransactionCommandResponseMapper.ToCardReaderCommand(command);
                var commandTask = Task.Run(async () => await cardReader.SendCommandAsync(cmd, cancelPaymentToken), cancelPaymentToken);
                commandTask.Wait(cancelPaymentToken);
            }
        }

        /// <summary>
        /// NotStarted is rejected with ArgumentException. An empty message is replaced by the
        /// status name, so SetStatus(InProgress) publishes "InProgress". An update that matches the
        /// current status and message, ignoring case, is dropped, so a loop iteration that repeats
        /// the gateway status raises no second StatusChanged.
        /// </summary>
        private void SetStatus(PaymentStatus status, string statusMessage = null)
        {
            if (status == PaymentStatus.NotStarted)
            {
                throw new ArgumentException("Cannot set status to NotStarted");
            }

            var effectiveStatusMessage = string.IsNullOrEmpty(statusMessage) ? status.ToString() : statusMessage;

            if (Status == status && string.Equals(StatusMessage, effectiveStatusMessage, StringComparison.OrdinalIgnoreCase))
            {
                // Ignore update if status is the same
                return;
            }
            Status = status;
            StatusMessage = effectiveStatusMessage;
            StatusChanged?.Invoke(this, new PaymentStatusChangedEventArgs(Status, StatusMessage));
        }

        private void OnFinishing(StartResponse finalResponse)
        {
            Finishing?.Invoke(this, new PaymentFinishingEventArgs(new PaymentResult(finalResponse.ProcessingStatus, finalResponse.ProcessingMessage, finalResponse.TransactionCode)));
        }

        private void OnReaderNotificationReceived(TorveRix.Sdk.Shared.ReaderNotification msg)
        {
            ReaderNotificationReceived?.Invoke(this, new ReaderNotificationReceivedEventArgs(msg));
        }

        /// <summary>
        /// Maps gateway processing status strings to PaymentStatus, and anything unmatched, null
        /// included, becomes Error. For example, an in-progress status with the message
        /// "transaction_chip_unreadable_swipe" is published as InProgress with "please_wait". A
        /// "maintenance_empty" message becomes "card_detection", and other messages pass through
        /// unchanged.
        /// </summary>
        private void SetStatusFromCheckoutResponse(string status, string statusMessage)
        {
            PaymentStatus newStatus;
            switch (status)
            {
                case "maintenance_empty":
                case TransactionProcessingStatus.InProgress:
                    newStatus = PaymentStatus.InProgress;
                    switch (statusMessage)
                    {
                        case "transaction_chip_unreadable_swipe":
                            statusMessage = StatusMessagePleaseWait;
                            break;
                        case "maintenance_empty":
                            statusMessage = "card_detection";
                            break;
                    }
                    break;
                case "tx_failed":
                    newStatus = PaymentStatus.Failed;
                    break;
                case "receipt":
                    newStatus = PaymentStatus.Successful;
                    break;
                case TransactionProcessingStatus.WaitSignature:
                    newStatus = PaymentStatus.WaitForSignature;
                    break;
                default:
                    newStatus = PaymentStatus.Error;
                    break;
            }

            SetStatus(newStatus, statusMessage);
        }
    }
}
