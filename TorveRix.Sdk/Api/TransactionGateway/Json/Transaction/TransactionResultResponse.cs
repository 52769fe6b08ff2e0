/*
 * Transaction result shared by the start, send-responses and send-signature replies.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Transaction
{
    internal class TransactionResultResponse
    {
        [JsonProperty("tx_id")]
        public string TransactionId { get; set; }

        [JsonProperty("transaction")]
        public TransactionResultTransactionResponse Transaction { get; set; }

        [JsonProperty("reader")]
        public TransactionResultReaderResponse Reader { get; set; }

        /// <summary>
        /// Names a screen by its ref in Screens; StartResponseMapper derives the processing status
        /// and message from it.
        /// </summary>
        [JsonProperty("show_screen")]
        public string ShowScreen { get; set; }

        [JsonProperty("screens")]
        public List<TransactionResultScreenResponse> Screens { get; set; }

        /// <summary>
        /// An action of stop, in any letter case, sets StartResponse.IsStop.
        /// </summary>
        [JsonProperty("action")]
        public string Action { get; set; }
    }
}
