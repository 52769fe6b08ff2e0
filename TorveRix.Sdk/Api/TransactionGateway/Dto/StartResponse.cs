/*
 * Built by StartResponseMapper from the gateway result; CardPaymentFacade passes on only four of
 * its fields, not TransactionId or Reader.
 */
namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal class StartResponse
    {
        public string TransactionId { get; set; }
        public bool IsStop { get; set; }
        public string ProcessingStatus { get; set; }
        public string ProcessingMessage { get; set; }
        public StartReaderResponse Reader { get; set; }
        public string TransactionCode { get; set; }
    }
}
