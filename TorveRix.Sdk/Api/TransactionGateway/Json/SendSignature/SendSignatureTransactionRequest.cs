/*
 * Middle JSON layer that places the signature under a signature key.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature
{
    internal class SendSignatureTransactionRequest
    {
        [JsonProperty("signature")]
        public SendSignatureTransactionSignatureRequest Signature { get; set; }
    }
}
