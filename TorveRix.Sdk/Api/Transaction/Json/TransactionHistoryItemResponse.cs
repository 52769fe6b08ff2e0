/*
 * Newtonsoft target for one row of a history reply's items list. It summarises a transaction and
 * keeps type, status, payment type, card type and payout fields as raw strings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class TransactionHistoryItemResponse
	{
		[JsonProperty("transaction_id")]
		public string TransactionId { get; set; }

		[JsonProperty("user")]
		public string User { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		/// <summary>
		/// Parsed as a DateTimeOffset, so the offset in the JSON is kept; a missing key leaves the
		/// default value.
		/// </summary>
		[JsonProperty("timestamp")]
		public DateTimeOffset Timestamp { get; set; }

		[JsonProperty("currency")]
		public string Currency { get; set; }

		[JsonProperty("amount")]
		public decimal Amount { get; set; }

		[JsonProperty("transaction_code")]
		public string TransactionCode { get; set; }

		[JsonProperty("product_summary")]
		public string ProductSummary { get; set; }

		[JsonProperty("installments_count")]
		public ulong InstallmentsCount { get; set; }

		[JsonProperty("payment_type")]
		public string PaymentType { get; set; }

		/// <summary>
		/// The card type arrives here as a flat string, whereas a details reply nests it inside a
		/// card object.
		/// </summary>
		[JsonProperty("card_type")]
		public string CardType { get; set; }

		/// <summary>
		/// PayoutsTotal and PayoutsReceived are unsigned counts, left at 0 when their keys are
		/// absent.
		/// </summary>
		[JsonProperty("payouts_total")]
		public ulong PayoutsTotal { get; set; }

		[JsonProperty("payouts_received")]
		public ulong PayoutsReceived { get; set; }

		[JsonProperty("payout_plan")]
		public string PayoutPlan { get; set; }

		[JsonProperty("payout_type")]
		public string PayoutType { get; set; }
	}
}
