/*
 * Reader part of a transaction result: requests as a list of byte arrays decoded from base64, a
 * list of SDK timeouts, unprotected commands keyed by string, and the leave-protected-session
 * command; StartReaderResponseMapper turns it into a StartReaderResponse.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Transaction
{
    internal class TransactionResultReaderResponse
    {
        [JsonProperty("requests")]
        public List<byte[]> Requests { get; set; }

        [JsonProperty("sdk_timeouts")]
        public List<int> SdkTimeouts { get; set; }

        [JsonProperty("unprotected_cmds")]
        public Dictionary<string, UnprotectedCommandResponse> UnprotectedCommands { get; set; }

        [JsonProperty("leave_protected_session")]
        public byte[] LeaveProtectedSessionCommand { get; set; }
    }
}
