/*
 * Asynchronously produces the initial command responses for a given card reader, as a list of Json
 * command responses.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface ICommandResponseMapper
    {
        Task<List<CommandResponse>> GetInitialReaderCommands(ICardReader cardReader);
    }
}
