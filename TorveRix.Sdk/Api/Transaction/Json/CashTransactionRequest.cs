/*
 * Request body for a cash transaction, serialised by Newtonsoft with the snake_case keys given in
 * the JsonProperty attributes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	public class CashTransactionRequest
	{
		[JsonProperty("amount")]
		public decimal Amount { get; set; }

		[JsonProperty("vat_amount")]
		public decimal VatAmount { get; set; }

		[JsonProperty("client_transaction_id")]
		public string ClientTransactionId { get; set; }

		/// <summary>
		/// Internal, so callers outside the SDK cannot set it, yet Newtonsoft still writes
		/// non-public members that carry JsonProperty.
		/// </summary>
		[JsonProperty("custom_items")]
		internal List<CustomItem> CustomItems { get; set; }
		
		[JsonProperty("location")]
		public LocationRequest Location { get; set; }
	}
}
