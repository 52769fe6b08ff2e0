/*
 * Runs transaction calls against the API: history, details, and recording a cash transaction. Each
 * method first awaits an OAuth access token from the authentication service and hands it to the
 * API client through SetOAuthToken. It sends the request on the client that call returns, then
 * turns the JSON response type into the SDK's public type with a mapper. The GET requests pass a
 * query dictionary built by a request mapper; the cash transaction posts the request object
 * itself.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.Transaction.Mapper;
using Unity;

namespace TorveRix.Sdk.Api.Transaction
{
    class TransactionService : ITransactionService
    {
        public const string TransactionPath = "/v0.1/me/transactions";
        public const string GetHistoryPath = "/v0.1/me/transactions/history";
        public const string GetDetailsPath = "/v0.1/me/transactions";
        private readonly IApiClient _apiClient;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// These two mappers are filled in by the Unity container after construction, unlike the
        /// ones passed to the constructor; if the class is built without the container, they stay
        /// null until set.
        /// </summary>
        [Dependency]
        public IGetDetailsRequestMapper GetDetailsRequestMapper { get; set; }
        [Dependency]
        public ITransactionDetailsMapper TransactionDetailsMapper { get; set; }
        private readonly ICashTransactionResponseMapper _cashTransactionResponseMapper;
        private readonly IGetHistoryRequestMapper _getHistoryRequestMapper;
        private readonly IGetHistoryResponseMapper _getHistoryResponseMapper;


        public TransactionService(IApiClient apiClient, IAuthenticationService authenticationService, IGetHistoryRequestMapper getHistoryRequestMapper, IGetHistoryResponseMapper getHistoryResponseMapper, ICashTransactionResponseMapper cashTransactionResponseMapper)
        {
            _apiClient = apiClient;
            _authenticationService = authenticationService;
            _getHistoryRequestMapper = getHistoryRequestMapper;
            _getHistoryResponseMapper = getHistoryResponseMapper;
            _cashTransactionResponseMapper = cashTransactionResponseMapper;
        }

        public async Task<TransactionHistoryList> GetHistoryAsync(GetHistoryRequest request)
        {
            // The history request becomes a key/value dictionary that DoGetRequestAsync sends with
            // GetHistoryPath.
            Dictionary<string, object> getRequestDictionary = _getHistoryRequestMapper.ToGetRequestDictionary(request);
            var response = await _apiClient
                .SetOAuthToken(await _authenticationService.GetOAuthAccessTokenAsync())
                .DoGetRequestAsync<GetHistoryResponse>(GetHistoryPath, getRequestDictionary);

            return _getHistoryResponseMapper.ToTransactionHistoryList(response);
        }

        public async Task<TransactionDetails> GetDetailsAsync(GetDetailsRequest request)
        {
            // Sent to TransactionPath, the same path the cash transaction posts to.
            Dictionary<string, object> getRequestDictionary = GetDetailsRequestMapper.ToGetRequestDictionary(request);
            var response = await _apiClient
                .SetOAuthToken(await _authenticationService.GetOAuthAccessTokenAsync())
                .DoGetRequestAsync<GetDetailsResponse>(TransactionPath, getRequestDictionary);

            return TransactionDetailsMapper.FromApiResponse(response);
        }

        public async Task<CashTransaction> MakeCashTransactionAsync(CashTransactionRequest request)
        {
            var response = await _apiClient
                .SetOAuthToken(await _authenticationService.GetOAuthAccessTokenAsync())
                .DoPostRequestAsync<CashTransactionResponse, CashTransactionRequest>(TransactionPath, request);

            return _cashTransactionResponseMapper.FromCashTransactionResponse(response);
        }
    }
}
