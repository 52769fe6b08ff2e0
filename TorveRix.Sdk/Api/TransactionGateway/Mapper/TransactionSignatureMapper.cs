/*
 * Builds the JSON signature for sending from the SDK signature. Version, time, tries and stroke
 * width are copied as they are; the gesture points go to the injected gesture mapper.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using Unity;
using SendSignatureTransactionSignatureRequest = TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature.SendSignatureTransactionSignatureRequest;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class TransactionSignatureMapper : ITransactionSignatureMapper
    {
        /// <summary>
        /// Injected by Unity; it must be set before ToApi maps a non-null signature. A null point
        /// list comes back from it as null.
        /// </summary>
        [Dependency]
        public ITransactionSignatureGestureMapper TransactionSignatureGestureMapper { get; set; }

        /// <summary>
        /// A null signature (rejected by the signer) stays null.
        /// </summary>
        public SendSignatureTransactionSignatureRequest ToApi(TransactionSignature signature)
        {
            if (signature == null) return null;

            return new SendSignatureTransactionSignatureRequest
            {
                Version = signature.Version,
                Gesture = TransactionSignatureGestureMapper.ToListApi(signature.Gesture),
                Time = signature.Time,
                Tries = signature.Tries,
                StrokeWidth = signature.StrokeWidth
            };
        }
    }
}
