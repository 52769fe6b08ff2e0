/*
 * Summary row for one transaction in a history list, with fewer fields than TransactionDetails
 * plus a CardType. The enums are nullable, so unset values stay null, and only code in this
 * assembly creates and fills it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionHistoryItem
	{
		public string TransactionId { get; internal set; }
		public string User { get; internal set; }
		public TransactionType? Type { get; internal set; }
		public TransactionStatus? Status { get; internal set; }
		public DateTimeOffset Timestamp { get; internal set; }
		public string Currency { get; internal set; }
		public decimal Amount { get; internal set; }
		public string TransactionCode { get; internal set; }
		public string ProductSummary { get; internal set; }
		/// <summary>
		/// Unsigned, so it cannot be negative; it is zero when never set.
		/// </summary>
		public ulong InstallmentsCount { get; internal set; }
		public TransactionPaymentType? PaymentType { get; internal set; }
		public CardType? CardType { get; internal set; }
		public ulong PayoutsTotal { get; internal set; }
		public ulong PayoutsReceived { get; internal set; }
		public TransactionPayoutPlan? PayoutPlan { get; internal set; }
		public TransactionPayoutType? PayoutType { get; internal set; }

		internal TransactionHistoryItem()
		{
		}
	}
}
