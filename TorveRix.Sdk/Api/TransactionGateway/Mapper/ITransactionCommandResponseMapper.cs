/*
 * Translates gateway commands from Json to Dto form and from Dto form into reader commands.
 * Protected commands from a reader result come back as an ordered list. Unprotected ones come back
 * as a dictionary keyed by string, the shape the card-wait stage takes.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface ITransactionCommandResponseMapper
    {
        /// <summary>
        /// Converts a single Dto command into the reader's CardReaderCommand type.
        /// </summary>
        CardReaderCommand ToCardReaderCommand(Dto.TransactionCommandResponse command);
        
        List<Dto.TransactionCommandResponse> FromApiReaderProtectedCommands(TransactionResultReaderResponse reader);

        Dictionary<string, Dto.TransactionCommandResponse> FromApiReaderUnprotectedCommands(TransactionResultReaderResponse reader);

        Dto.TransactionCommandResponse FromApiUnprotectedCommand(UnprotectedCommandResponse command);
        /// <summary>
        /// Dictionary counterpart of FromApiUnprotectedCommand that keeps each command's key.
        /// </summary>
        Dictionary<string, Dto.TransactionCommandResponse> FromApiUnprotectedCommands(Dictionary<string, UnprotectedCommandResponse> commands);
    }
}
