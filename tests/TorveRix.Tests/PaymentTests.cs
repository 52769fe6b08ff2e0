/*
 * Runs whole card payments through TorveRixService against the stub server and the simulated Air
 * readers, covering USB, port-name, Bluetooth, signature, decline, cancellation and missing-reader
 * cases. Callbacks registered in ServiceAsync record status, reader-notification and finished
 * events. The status callback also inserts the card when the reader asks for one, and that lets
 * the payment go on. The class is its own IEmvPaymentSignatureCallback and returns whatever
 * signature the test has set. After each test, Dispose resets the simulated readers, which are
 * static and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using CustomItem = TorveRix.Sdk.Api.TransactionGateway.Dto.CustomItem;
using TorveRix.Sdk.Shared;
using TorveRix.Stubs.WindowsRuntime;
using Xunit;

namespace TorveRix.Tests
{
    [Collection("Backend")]
    public class PaymentTests : IDisposable, IEmvPaymentSignatureCallback
    {
        private readonly BackendFixture _backend;
        /// <summary>
        /// Each entry is "Status StatusMessage", so the asserted sequences read like "InProgress
        /// insert_card".
        /// </summary>
        private readonly List<string> _statuses = new List<string>();
        private readonly List<ReaderNotification> _notifications = new List<ReaderNotification>();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        /// <summary>
        /// Result delivered to the finished callback, compared with the value the payment call
        /// returns.
        /// </summary>
        private PaymentResult _finished;
        private TransactionSignature _signature;
        /// <summary>
        /// Set by GetSignature so tests can tell whether the payment flow asked for a signature.
        /// </summary>
        private bool _signatureAsked;

        public PaymentTests(BackendFixture backend)
        {
            _backend = backend;
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so the lists above start empty each time; the
        /// simulated readers are static and must be reset here.
        /// </summary>
        public void Dispose() => SimulatedAirReader.Reset();

        public Task<TransactionSignature> GetSignature()
        {
            _signatureAsked = true;
            // A null _signature means the customer did not sign, which the theory below expects to
            // end in tx_failed.
            return Task.FromResult(_signature);
        }

        /// <summary>An authenticated service whose payment events are recorded; the card goes in when the reader asks for it.</summary>
        private async Task<TorveRixService> ServiceAsync(SimulatedAirReader reader, bool insertCard = true)
        {
            var service = await _backend.AuthenticatedServiceAsync();
            // The three callbacks are, in order, payment finished, reader notification and status
            // change.
            service.CardPayment.AssignCallbackFunctions((s, e) => _finished = e.Result, (s, e) => _notifications.Add(e.Notification), (s, e) =>
            {
                _statuses.Add(e.Status + " " + e.StatusMessage);
                // Without this insertion the payment keeps waiting for a card; insertCard false
                // leaves it waiting so the cancellation test can cancel it.
                if (e.StatusMessage == EmvPayment.StatusMessageInsertCard && insertCard)
                    reader.InsertCard();
            });
            return service;
        }

        /// <summary>
        /// The attached reader with a port name is the USB one; the one without a port name is the
        /// one used over Bluetooth in BluetoothPayment.
        /// </summary>
        private static SimulatedAirReader Usb => SimulatedAirReader.Attached.First(r => r.PortName != null);

        /// <summary>
        /// Each checkout gets a new TransactionId, so the store and gateway can be searched for
        /// this test's transaction alone; the single item carries the whole amount.
        /// </summary>
        private static CheckoutRequest Checkout(double amount) => new CheckoutRequest
        {
            Amount = amount,
            VatAmount = 2.08,
            Currency = "GBP",
            StartTime = DateTimeOffset.Now,
            TransactionId = Guid.NewGuid().ToString(),
            CustomItems = new List<CustomItem> { new CustomItem { Title = "Tea", Quantity = 1, VatId = 1, Amount = amount } }
        };

        [Fact]
        public async Task DefaultUsbPaymentIsApprovedAndShowsInHistoryAndDetails()
        {
            var service = await ServiceAsync(Usb);

            var result = await service.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(this, _cancel.Token, Checkout(12.50));
            var history = await service.TransactionInternal.GetHistoryAsync(new GetHistoryRequest { Order = GetHistoryRequestOrder.Descending, Limit = 1 });
            var details = await service.TransactionInternal.GetDetailsAsync(new GetDetailsRequest { TransactionCode = result.TransactionCode });

            Assert.Equal("receipt", result.ProcessingStatus);
            // The full status sequence for this PIN payment; no WaitForSignature step appears, and
            // the signature callback is never called.
            Assert.Equal(new[] { "InProgress InProgress", "InProgress insert_card", "InProgress please_wait", "InProgress processing", "Successful approved" }, _statuses);
            Assert.Equal(ReaderNotification.EnterPin, Assert.Single(_notifications));
            Assert.Equal(result.TransactionCode, _finished.TransactionCode);
            Assert.False(_signatureAsked);
            // History in descending order with a limit of 1 holds a single item, which must be the
            // payment just made.
            Assert.Equal(result.TransactionCode, history.Items.Single().TransactionCode);
            Assert.Equal(TransactionPaymentType.Pos, details.PaymentType);
            Assert.Equal(12.50m, details.Amount);
            Assert.Equal("0119", details.Card.LastFourDigits);
            Assert.Equal("PIN", details.VerificationMethod);
        }

        [Fact]
        public async Task UsbPaymentByPortName()
        {
            var service = await ServiceAsync(Usb);
            var port = (await service.CardReader.FindAllUsbAsync()).Single();

            var result = await service.CardPayment.MakePaymentUsingUsbReaderAsync(port, this, _cancel.Token, Checkout(8));

            Assert.Equal("receipt", result.ProcessingStatus);
            // The server store must hold the transaction under the code the SDK returned.
            Assert.NotNull(_backend.Server.Store.Find(t => t.TransactionCode == result.TransactionCode));
        }

        [Fact]
        public async Task BluetoothPayment()
        {
            var service = await ServiceAsync(SimulatedAirReader.Attached.First(r => r.PortName == null));
            var reader = (await service.CardReader.FindAllBluetoothGattAsync(CardReaderType.Air, 0, 1)).Single();

            var result = await service.CardPayment.MakePaymentUsingBluetoothReaderAsync(reader, this, _cancel.Token, Checkout(20));

            Assert.Equal("receipt", result.ProcessingStatus);
            Assert.Equal(ReaderNotification.EnterPin, Assert.Single(_notifications));
            Assert.NotNull(_backend.Server.Store.Find(t => t.TransactionCode == result.TransactionCode));
        }

        [Theory]
        [InlineData(true, "receipt")]
        [InlineData(false, "tx_failed")]
        public async Task AmountOverTheThresholdNeedsASignature(bool signs, string outcome)
        {
            var service = await ServiceAsync(Usb);
            // When signs is false the callback returns null and the outcome becomes tx_failed.
            _signature = signs ? new TransactionSignature { Version = 1, Gesture = new List<TransactionSignaturePoint> { new TransactionSignaturePoint { X = 3, Y = 4, TimeDelta = 10 } } } : null;

            var result = await service.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(this, _cancel.Token, Checkout(150));

            Assert.True(_signatureAsked);
            Assert.Contains("WaitForSignature signature", _statuses);
            Assert.Equal(outcome, result.ProcessingStatus);
            Assert.Empty(_notifications); // no PIN asked
        }

        [Fact]
        public async Task AmountOverTheLimitIsDeclined()
        {
            var service = await ServiceAsync(Usb);
            // An amount of 5000 ends in a decline, seen in the last status and in the missing
            // TransactionCode.
            var checkout = Checkout(5000);

            var result = await service.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(this, _cancel.Token, checkout);

            Assert.Equal("tx_failed", result.ProcessingStatus);
            Assert.Equal("Failed declined", _statuses.Last());
            Assert.Null(result.TransactionCode);
            // A declined payment leaves no transaction in the store under its client transaction
            // id.
            Assert.Null(_backend.Server.Store.Find(t => t.ClientTransactionId == checkout.TransactionId));
        }

        [Fact]
        public async Task CancellingTheTokenCancelsAtTheGateway()
        {
            var service = await ServiceAsync(Usb, insertCard: false);
            var checkout = Checkout(10);
            // Cancellation fires after 500 ms, while the payment is still waiting for the card
            // that is never inserted.
            _cancel.CancelAfter(500);

            var result = await service.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(this, _cancel.Token, checkout);

            Assert.Equal("tx_failed", result.ProcessingStatus);
            Assert.Equal("cancelled", result.ProcessingMessage);
            Assert.Equal("Failed cancelled", _statuses.Last());
            // The cancellation reaches the gateway, which records the reason under the client
            // transaction id.
            Assert.Equal("cancellation_by_user", _backend.Server.Gateway.CancelReason(checkout.TransactionId));
        }

        [Fact]
        public async Task NoReaderAttached()
        {
            var service = await ServiceAsync(Usb);
            // Detaching after authentication leaves the default USB lookup with nothing to find
            // when the payment starts.
            SimulatedAirReader.DetachAll();

            var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => service.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(this, _cancel.Token, Checkout(10)));

            Assert.Equal("No USB devices found", ex.Message);
        }
    }
}
