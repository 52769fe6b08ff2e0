/*
 * Submits the cardholder signature when the gateway is waiting for one. Handle awaits the caller's
 * signature callback, maps the result to the gateway format and switches the payment status to
 * please_wait. It then sends the signature under the server transaction id, and the gateway's
 * answer becomes the next step of EmvPayment's processing loop.
 */
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Device.Reader;
using System;

namespace TorveRix.Sdk.Api.Emv
{
    using System.Threading.Tasks;

    using TorveRix.Sdk.Api.TransactionGateway.Dto;
    using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
    using TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses;
    using TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature;

    internal class EmvPaymentSendSignature : IEmvPaymentSendSignature
    {
        [Unity.Dependency] public ITransactionSignatureMapper TransactionSignatureMapper { get; set; }

        [Unity.Dependency] public ITransactionGatewayService TransactionGatewayService { get; set; }

        public async Task<SendSignatureResponse> Handle(ICardReader cardReader, IEmvPaymentSignatureCallback signatureCallback, string serverTransactionId, Action<PaymentStatus, string> setStatus)
        {
            var signature = await signatureCallback.GetSignature();
            var signatureRequest = TransactionSignatureMapper.ToApi(signature);
            // Set only after the callback returns, so the status stays at wait-for-signature while
            // the signature is being collected.
            setStatus(PaymentStatus.InProgress, EmvPayment.StatusMessagePleaseWait);
            var signatureResponse =
                await TransactionGatewayService.SendSignature(
                    new SendSignatureRequest {
                        ServerTransactionId = serverTransactionId,
                        Transaction =
                            new SendSignatureTransactionRequest {
                                Signature = signatureRequest
                            }
                    },
                    cardReader);
            return signatureResponse;
        }
    }
}
