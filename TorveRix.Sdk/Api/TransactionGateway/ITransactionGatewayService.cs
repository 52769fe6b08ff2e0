using System.Threading.Tasks;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Device.Reader;
using StartRequest = TorveRix.Sdk.Api.TransactionGateway.Json.Start.StartRequest;
using StartResponse = TorveRix.Sdk.Api.TransactionGateway.Json.Start.StartResponse;
using SendResponsesResponse = TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses.SendResponsesResponse;
using SendSignatureRequest = TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature.SendSignatureRequest;
using SendSignatureResponse = TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature.SendSignatureResponse;
using TransactionResultResponse = TorveRix.Sdk.Api.TransactionGateway.Json.Transaction.TransactionResultResponse;

namespace TorveRix.Sdk.Api.TransactionGateway
{
    /// <summary>
    /// Every call takes the card reader in use alongside its request. Checkout, Start,
    /// SendResponses and SendSignature each return the gateway's typed response;
    /// CancelTransactionAsync voids the transaction with the given id and passes the given reason.
    /// </summary>
    internal interface ITransactionGatewayService
    {
        /// <summary>
        /// Perform a Checkout immediately with TransactionGateway
        /// </summary>
        Task<CheckoutResponse> Checkout(CheckoutRequest request, ICardReader cardReader);

        /// <summary>
        /// Perform a Start with TransactionGateway
        /// </summary>
        Task<StartResponse> Start(StartRequest request, ICardReader cardReader);

        /// <summary>
        /// Perform a SendResponses with TransactionGateway
        /// </summary>
        Task<SendResponsesResponse> SendResponses(SendResponsesRequest request, ICardReader cardReader);

        /// <summary>
        /// Perform a SendSignature with TransactionGateway
        /// </summary>
        Task<SendSignatureResponse> SendSignature(SendSignatureRequest request, ICardReader cardReader);

        /// <summary>
        /// Perform a Void with TransactionGateway
        /// </summary>
        Task<TransactionResultResponse> CancelTransactionAsync(string transactionId, string reason, ICardReader cardReader);
    }
}
