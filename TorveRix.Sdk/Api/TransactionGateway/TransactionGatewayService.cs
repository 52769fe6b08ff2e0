/*
 * Sends each gateway step as a JSON-RPC POST to the same path; only the method name and the
 * payload differ. Each call first gets an OAuth access token from AuthenticationService, sets it
 * on the injected ApiClient and then posts through that client, so all calls share the client's
 * token state. Checkout also reads the reader's device information and sends it as initial command
 * responses. SendResponses forwards the reader's answers, and cancel reads its reply as a start
 * response and returns only its result.
 */
using System.Threading.Tasks;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Device.Reader;
using Unity;
using StartRequest = TorveRix.Sdk.Api.TransactionGateway.Json.Start.StartRequest;
using StartResponse = TorveRix.Sdk.Api.TransactionGateway.Json.Start.StartResponse;
using SendResponsesResponse = TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses.SendResponsesResponse;
using SendSignatureRequest = TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature.SendSignatureRequest;
using SendSignatureResponse = TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature.SendSignatureResponse;

namespace TorveRix.Sdk.Api.TransactionGateway
{
    /// <summary>
    /// JSON-RPC calls to the transaction gateway (IServiceConfiguration.TxgServiceUrl + <see cref="JsonRpcPath"/>).
    /// Every call carries the access token, location, device, app and card reader information (see JsonRpcService).
    /// </summary>
    internal class TransactionGatewayService : ITransactionGatewayService
    {
        public const string JsonRpcPath = "/jsonrpc";

        /// <summary>
        /// These method names go into each JSON-RPC request and select the gateway operation.
        /// </summary>
        public const string MethodCheckout = "checkout";
        public const string MethodStart = "start";
        public const string MethodSendResponses = "send_responses";
        public const string MethodSendSignature = "send_signature";
        public const string MethodCancel = "cancel";

        [Dependency]
        public IApiClient ApiClient { get; set; }

        [Dependency]
        public IAuthenticationService AuthenticationService { get; set; }

        [Dependency]
        public ICheckoutRequestMapper CheckoutRequestMapper { get; set; }

        [Dependency]
        public ICheckoutResponseMapper CheckoutResponseMapper { get; set; }

        [Dependency]
        public ICommandResponseMapper CommandResponseMapper { get; set; }

        /// <inheritdoc />
        public async Task<CheckoutResponse> Checkout(CheckoutRequest request, ICardReader cardReader)
        {
            // Device info is read before authenticating, so a reader failure stops checkout before
            // anything is posted.
            var initialCommands = await CommandResponseMapper.GetInitialReaderCommands(cardReader);
            // A null request maps to a null JSON request, and the mapped response is null when the
            // gateway result holds no checkout.
            var response = await (await AuthorizedClientAsync())
                .DoPostJsonRpcRequestAsync<Json.Checkout.CheckoutResponse, Json.Checkout.CheckoutRequest>(
                    cardReader, JsonRpcPath, MethodCheckout, CheckoutRequestMapper.ToApi(request), initialCommands);

            return CheckoutResponseMapper.FromApi(response);
        }

        /// <inheritdoc />
        public async Task<StartResponse> Start(StartRequest request, ICardReader cardReader)
        {
            // The start request is already in JSON form and is passed through unchanged, with no
            // command responses argument.
            return await (await AuthorizedClientAsync())
                .DoPostJsonRpcRequestAsync<StartResponse, StartRequest>(cardReader, JsonRpcPath, MethodStart, request);
        }

        /// <inheritdoc />
        public async Task<SendResponsesResponse> SendResponses(SendResponsesRequest request, ICardReader cardReader)
        {
            // Only the server transaction id goes into the JSON params; the reader's command
            // responses travel as the separate commands argument.
            var jsonRequest = new Json.SendResponses.SendResponsesRequest { ServerTransactionId = request.ServerTransactionId };

            return await (await AuthorizedClientAsync())
                .DoPostJsonRpcRequestAsync<SendResponsesResponse, Json.SendResponses.SendResponsesRequest>(
                    cardReader, JsonRpcPath, MethodSendResponses, jsonRequest, request.CommandResponses);
        }

        /// <inheritdoc />
        public async Task<SendSignatureResponse> SendSignature(SendSignatureRequest request, ICardReader cardReader)
        {
            // The signature request is already mapped to JSON and is passed through as it is.
            return await (await AuthorizedClientAsync())
                .DoPostJsonRpcRequestAsync<SendSignatureResponse, SendSignatureRequest>(cardReader, JsonRpcPath, MethodSendSignature, request);
        }

        /// <inheritdoc />
        public async Task<TransactionResultResponse> CancelTransactionAsync(string transactionId, string reason, ICardReader cardReader)
        {
            var request = new TransactionCancelRequest(transactionId) { Reason = reason };
            // Cancel uses StartResponse as its response type, so the gateway's cancel reply is
            // read in the same shape as a start reply.
            var response = await (await AuthorizedClientAsync())
                .DoPostJsonRpcRequestAsync<StartResponse, TransactionCancelRequest>(cardReader, JsonRpcPath, MethodCancel, request);

            // Null when the response or its result is missing.
            return response?.Result;
        }

        /// <summary>
        /// Gets a token on every call and sets it on the injected ApiClient, then returns whatever
        /// SetOAuthToken returns.
        /// </summary>
        private async Task<IApiClient> AuthorizedClientAsync()
        {
            return ApiClient.SetOAuthToken(await AuthenticationService.GetOAuthAccessTokenAsync());
        }
    }
}
