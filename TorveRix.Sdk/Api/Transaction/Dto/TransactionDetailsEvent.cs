/*
 * Read-only event record for callers, with the same fields as EventResponse but with Type, Status
 * and PayoutType as nullable enums instead of strings; the internal setters and constructor leave
 * construction to SDK code.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionDetailsEvent
	{
		public ulong Id { get; internal set; }
		public string TransactionId { get; internal set; }
		/// <summary>
		/// Nullable, which matches the mappers' FromString methods, because they return null for a
		/// string they do not recognise.
		/// </summary>
		public TransactionType? Type { get; internal set; }
		public TransactionStatus? Status { get; internal set; }
		public decimal Amount { get; internal set; }
		public DateTimeOffset Timestamp { get; internal set; }
		public decimal FeeAmount { get; internal set; }
		public string ReceiptNo { get; internal set; }
		public ulong InstallmentNumber { get; internal set; }
		public TransactionPayoutType? PayoutType { get; internal set; }
		public string PayoutId { get; internal set; }
		public decimal DeductedAmount { get; internal set; }
		public decimal DeductedFeeAmount { get; internal set; }

		internal TransactionDetailsEvent()
		{
		}
	}
}
