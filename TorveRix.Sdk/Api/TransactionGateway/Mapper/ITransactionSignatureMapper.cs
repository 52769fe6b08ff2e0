/*
 * Converts a TransactionSignature Dto into the signature payload of the SendSignature request; the
 * alias shortens the long Json type name.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using SendSignatureTransactionSignatureRequest = TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature.SendSignatureTransactionSignatureRequest;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface ITransactionSignatureMapper
    {
        SendSignatureTransactionSignatureRequest ToApi(TransactionSignature signature);
    }
}
