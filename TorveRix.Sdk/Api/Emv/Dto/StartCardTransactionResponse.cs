/*
 * Holds a card transaction start result: stop flag, processing status and message, and transaction
 * code.
 */
namespace TorveRix.Sdk.Api.Emv.Dto
{
    public class StartCardTransactionResponse
    {
        public bool IsStop { get; set; }

        public string ProcessingStatus { get; set; }

        public string ProcessingMessage { get; set; }

        public string TransactionCode { get; set; }
    }
}
