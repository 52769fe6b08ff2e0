/*
 * One entry in a transaction's event list, built only inside the assembly. DueDate and Date are
 * nullable and may be missing, while the non-nullable Timestamp always holds a value.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionEvent
	{
		public ulong Id { get; internal set; }
		public TransactionType? Type { get; internal set; }
		public TransactionStatus? Status { get; internal set; }
		public decimal Amount { get; internal set; }
		public DateTimeOffset? DueDate { get; internal set; }
		public DateTimeOffset? Date { get; internal set; }
		public ulong InstallmentNumber { get; internal set; }
		public DateTimeOffset Timestamp { get; internal set; }

		internal TransactionEvent()
		{
		}
	}
}
