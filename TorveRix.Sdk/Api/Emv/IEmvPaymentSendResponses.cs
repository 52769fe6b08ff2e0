/*
 * Declares the stage that sends responses for a server transaction id and the gateway's start
 * response through the given card reader. It returns the SendResponses reply, and the token can
 * cancel the payment.
 */
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.Emv
{
    /// <summary>
    /// Interface for transaction stage sending internal responses
    /// </summary>
    internal interface IEmvPaymentSendResponses
    {
        Task<SendResponsesResponse> Handle(
            ICardReader cardReader,
            string serverTransactionId,
            StartResponse txgwResponse,
            CancellationToken cancelPaymentToken
        );
    }
}
