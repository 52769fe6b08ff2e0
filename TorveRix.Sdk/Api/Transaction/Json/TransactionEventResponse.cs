/*
 * Newtonsoft target for one transaction_events entry of a details reply.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class TransactionEventResponse
	{
		[JsonProperty("id")]
		public ulong Id { get; set; }

		/// <summary>
		/// The key is event_type here, whereas EventResponse reads its type from type.
		/// </summary>
		[JsonProperty("event_type")]
		public string EventType { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("amount")]
		public decimal Amount { get; set; }

		/// <summary>
		/// DueDate and Date stay raw strings, while Timestamp is parsed into a DateTimeOffset.
		/// </summary>
		[JsonProperty("due_date")]
		public string DueDate { get; set; }

		[JsonProperty("date")]
		public string Date { get; set; }

		[JsonProperty("installment_number")]
		public ulong InstallmentNumber { get; set; }
		
		[JsonProperty("timestamp")]
		public DateTimeOffset Timestamp { get; set; }
	}
}
