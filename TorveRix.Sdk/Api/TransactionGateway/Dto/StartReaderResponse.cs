/*
 * Reader commands from a start result: a list of protected commands, unprotected commands keyed by
 * string, and the raw leave-protected-session command.
 */
using System.Collections.Generic;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal class StartReaderResponse
    {
        public List<TransactionCommandResponse> ProtectedCommands { get; set; }
        public Dictionary<string, TransactionCommandResponse> UnprotectedCommands { get; set; }
        public byte[] LeaveProtectedSessionCommand { get; set; }
    }
}
