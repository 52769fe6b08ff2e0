/*
 * Declares the signature stage: it gets a signature through the caller's
 * IEmvPaymentSignatureCallback and returns the SendSignatureResponse for the server transaction
 * id. It reports status through setStatus and, unlike the other stages, takes no cancellation
 * token.
 */
using System;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.Emv
{
    /// <summary>
    /// Interface for transaction stage sending signature internally
    /// </summary>
    internal interface IEmvPaymentSendSignature
    {
        Task<SendSignatureResponse> Handle(
            ICardReader cardReader,
            IEmvPaymentSignatureCallback signatureCallback,
            string serverTransactionId,
            Action<PaymentStatus, string> setStatus
        );
    }
}
