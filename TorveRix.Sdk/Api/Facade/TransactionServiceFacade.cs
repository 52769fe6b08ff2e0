/*
 * Gives callers transaction history, transaction details and cash transactions by awaiting the
 * matching method on the injected transaction service and returning its result unchanged. One
 * class serves both the internal and the public facade interface, so a change to any method here
 * applies to both.
 */
using System;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication.Dto;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User;
using TorveRix.Sdk.Device.Facade.Dto;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.Transaction;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.Facade
{
    internal class TransactionServiceFacade : ITransactionServiceFacadeInternal, ITransactionServiceFacade
    {
        private readonly ITransactionService _transactionService;

        public TransactionServiceFacade(ITransactionService transactionService)
        {
            _transactionService = transactionService;
        }

        public async Task<TransactionHistoryList> GetHistoryAsync(GetHistoryRequest request) =>
            await _transactionService.GetHistoryAsync(request);

        public async Task<TransactionDetails> GetDetailsAsync(GetDetailsRequest request) =>
            await _transactionService.GetDetailsAsync(request);

        /// <summary>
        /// The request goes to the service as given; this layer does no validation or mapping.
        /// </summary>
        public async Task<CashTransaction> MakeCashTransactionAsync(CashTransactionRequest request) => 
            await _transactionService.MakeCashTransactionAsync(request);
    }
}
