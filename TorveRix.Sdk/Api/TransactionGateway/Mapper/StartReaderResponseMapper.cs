/*
 * Maps the reader part of a gateway transaction result into a StartReaderResponse. It hands the
 * protected and unprotected commands to the injected command mapper and copies the
 * leave-protected-session bytes directly.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using Unity;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class StartReaderResponseMapper : IStartReaderResponseMapper
    {
        /// <summary>
        /// Unity sets this through [Dependency] when it resolves the mapper; it must be set before
        /// FromApi receives a non-null reader.
        /// </summary>
        [Dependency]
        public ITransactionCommandResponseMapper TransactionCommandResponseMapper { get; set; }

        public StartReaderResponse FromApi(TransactionResultReaderResponse reader)
        {
            if (reader == null) return null;

            return new StartReaderResponse
            {
                UnprotectedCommands = TransactionCommandResponseMapper.FromApiReaderUnprotectedCommands(reader),
                ProtectedCommands = TransactionCommandResponseMapper.FromApiReaderProtectedCommands(reader),
                LeaveProtectedSessionCommand = reader.LeaveProtectedSessionCommand
            };
        }
    }
}
