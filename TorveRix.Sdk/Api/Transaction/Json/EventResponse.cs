/*
 * Newtonsoft target for one entry of the events list in a details reply. It keeps type, status and
 * payout type as raw strings, which TransactionDetailsEvent holds as nullable enums.
 */
using System;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class EventResponse
	{
		/// <summary>
		/// The numeric and timestamp members are non-nullable, so a key missing from the JSON
		/// leaves them at 0 or at the default DateTimeOffset.
		/// </summary>
		[JsonProperty("id")]
		public ulong Id { get; set; }

		[JsonProperty("transaction_id")]
		public string TransactionId { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("amount")]
		public decimal Amount { get; set; }

		[JsonProperty("timestamp")]
		public DateTimeOffset Timestamp { get; set; }

		[JsonProperty("fee_amount")]
		public decimal FeeAmount { get; set; }

		[JsonProperty("receipt_no")]
		public string ReceiptNo { get; set; }

		[JsonProperty("installment_number")]
		public ulong InstallmentNumber { get; set; }

		[JsonProperty("payout_type")]
		public string PayoutType { get; set; }

		[JsonProperty("payout_id")]
		public string PayoutId { get; set; }

		[JsonProperty("deducted_amount")]
		public decimal DeductedAmount { get; set; }

		[JsonProperty("deducted_fee_amount")]
		public decimal DeductedFeeAmount { get; set; }
	}
}
