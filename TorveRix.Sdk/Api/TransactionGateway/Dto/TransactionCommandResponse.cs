/*
 * One reader command as raw bytes, together with its timeout in milliseconds.
 */
namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal class TransactionCommandResponse
    {
        public byte[] Command { get; set; }
        public int TimeoutMillis { get; set; }
    }
}
