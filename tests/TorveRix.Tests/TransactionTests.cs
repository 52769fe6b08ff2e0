/*
 * Integration tests that drive the SDK's transaction calls against the server held by a
 * BackendFixture, shared across the xunit "Backend" collection. Each test gets an authenticated
 * service from the fixture and creates cash transactions through Transaction. It then reads them
 * back through the history and details calls on TransactionInternal. One test also edits the
 * fixture's server store directly to mark a transaction refunded, so later tests in the collection
 * see that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using Xunit;

namespace TorveRix.Tests
{
    [Collection("Backend")]
    public class TransactionTests
    {
        /// <summary>
        /// Injected by xunit from the collection fixture, so the server and its store persist
        /// across every test in the collection.
        /// </summary>
        private readonly BackendFixture _backend;

        public TransactionTests(BackendFixture backend)
        {
            _backend = backend;
        }

        /// <summary>
        /// Builds a cash request with a fresh client id, a fixed VAT amount of 2.08 and one item of
        /// quantity 2 priced at half the total, so Cash(12.50m) yields a 6.25 item whose two units
        /// add back to 12.50.
        /// </summary>
        private static CashTransactionRequest Cash(decimal amount) => new CashTransactionRequest
        {
            Amount = amount,
            VatAmount = 2.08m,
            ClientTransactionId = Guid.NewGuid().ToString(),
            CustomItems = new List<CustomItem> { new CustomItem { Title = "Tea", Quantity = 2, VatId = 1, Amount = amount / 2 } }
        };

        [Fact]
        public async Task CashTransactionShowsInHistoryAndDetails()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            var cash = await service.Transaction.MakeCashTransactionAsync(Cash(12.50m));
            // Descending order with limit 1 returns only the newest entry, which Single() below
            // expects to be the cash transaction just made.
            var history = await service.TransactionInternal.GetHistoryAsync(new GetHistoryRequest { Order = GetHistoryRequestOrder.Descending, Limit = 1 });
            var details = await service.TransactionInternal.GetDetailsAsync(new GetDetailsRequest { TransactionCode = cash.TransactionCode });

            var item = history.Items.Single();
            Assert.Equal(cash.Id, item.TransactionId);
            Assert.Equal(TransactionPaymentType.Cash, item.PaymentType);
            Assert.Equal(cash.Id, details.TransactionId);
            Assert.Equal(12.50m, details.Amount);
            Assert.Equal(TransactionStatus.Successful, details.Status);
            // The 0.2 rate is what the backend assigns to the VatId 1 sent in the request's item.
            Assert.Equal(0.2m, details.Products.Single().VatRate);
            Assert.Equal(2.08m, details.VatRates.Single().Vat);
            Assert.Null(details.PayoutDate);
            Assert.NotNull(details.TransactionEvents.Single().Date);
            Assert.Null(details.TransactionEvents.Single().DueDate);
        }

        [Fact]
        public async Task HistoryFiltersByStatusAndType()
        {
            var service = await _backend.AuthenticatedServiceAsync();
            var kept = await service.Transaction.MakeCashTransactionAsync(Cash(4m));
            var refunded = await service.Transaction.MakeCashTransactionAsync(Cash(6m));
            // Marks the second transaction refunded directly in the fixture's store, bypassing the
            // SDK.
            _backend.Server.Store.Refund(_backend.Server.Store.Find(t => t.Id == refunded.Id), 0);

            var refundedOnly = await service.TransactionInternal.GetHistoryAsync(new GetHistoryRequest { Statuses = new List<TransactionStatus> { TransactionStatus.Refunded } });
            var successfulPayments = await service.TransactionInternal.GetHistoryAsync(new GetHistoryRequest
            {
                Statuses = new List<TransactionStatus> { TransactionStatus.Successful },
                Types = new List<TransactionType> { TransactionType.Payment }
            });
            var refunds = await service.TransactionInternal.GetHistoryAsync(new GetHistoryRequest { Types = new List<TransactionType> { TransactionType.Refund } });

            Assert.Contains(refundedOnly.Items, i => i.TransactionId == refunded.Id);
            Assert.DoesNotContain(refundedOnly.Items, i => i.TransactionId == kept.Id);
            Assert.Contains(successfulPayments.Items, i => i.TransactionId == kept.Id);
            Assert.DoesNotContain(successfulPayments.Items, i => i.TransactionId == refunded.Id);
            // Expects the store's refund to leave no Refund-type entry in history.
            Assert.Empty(refunds.Items);
        }

        [Fact]
        public async Task DetailsOfAnUnknownTransactionGet404()
        {
            var service = await _backend.AuthenticatedServiceAsync();

            // Looks up by ClientTransactionId rather than TransactionCode. Flurl raises
            // FlurlHttpException for the non-success response, and its StatusCode carries the 404.
            var ex = await Assert.ThrowsAsync<FlurlHttpException>(() => service.TransactionInternal.GetDetailsAsync(new GetDetailsRequest { ClientTransactionId = "unknown" }));

            Assert.Equal(404, ex.StatusCode);
        }
    }
}
