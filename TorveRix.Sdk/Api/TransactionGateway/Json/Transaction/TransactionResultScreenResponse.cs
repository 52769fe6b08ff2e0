/*
 * One screen that a transaction result can show; StartResponseMapper finds it by matching Ref to
 * show_screen without regard to case, then uses its Type as the processing status.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Transaction
{
    internal class TransactionResultScreenResponse
    {
        [JsonProperty("ref")]
        public string Ref { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("image")]
        public Dictionary<string, string> Images { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
        
        [JsonProperty("cancel_button_title")]
        public string CancelButtonTitle { get; set; }

        [JsonProperty("spinner")]
        public bool ShowSpinner { get; set; }
    }
}
