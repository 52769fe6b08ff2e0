/*
 * Converts a gateway Json transaction result into the Dto StartResponse.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface IStartResponseMapper
    {
        StartResponse FromApi(Json.Transaction.TransactionResultResponse result);
    }
}
