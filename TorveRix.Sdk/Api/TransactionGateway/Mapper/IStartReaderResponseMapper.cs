/*
 * Converts the reader part of a gateway transaction result into the StartReaderResponse Dto.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface IStartReaderResponseMapper
    {
        StartReaderResponse FromApi(TransactionResultReaderResponse reader);
    }
}
