/*
 * JSON cancel request for a transaction; the constants are the reason strings it can carry.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Transaction
{
    internal class TransactionCancelRequest
    {
        internal const string ReasonReaderUnplugged = "reader_unplugged";
        internal const string ReasonReaderNoResponse = "reader_not_respond";
        internal const string ReasonCancelByUser = "cancellation_by_user";
        internal const string ReasonUnknown = "unknown";
        internal const string ReasonCancelAppInBackground = "cancellation_app_in_background";
        internal const string ReasonCancelBackButtonPressed = "cancellation_back_button_pressed";

        [JsonProperty("tx_id")]
        internal string TransactionId { get; private set; }

        [JsonProperty("reason")]
        internal string Reason { get; set; }

        /// <summary>
        /// The id can be set only here because its setter is private; Reason starts as
        /// ReasonUnknown, and callers may replace it with another constant.
        /// </summary>
        internal TransactionCancelRequest(string transactionId)
        {
            TransactionId = transactionId;
            Reason = ReasonUnknown;
        }
    }
}
