/*
 * Read-only result of a cash transaction: getters are public, but the setters and constructor are
 * internal, so only code in this assembly creates and fills it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class CashTransaction
	{
		public string Id { get; internal set; }
		public string ClientTransactionId { get; internal set; }
		public string TransactionCode { get; internal set; }
		public string Message { get; internal set; }
		public string ErrorCode { get; internal set; }
		public string Param { get; internal set; }
		public DateTime ClientTimeCreatedAt { get; internal set; }

		internal CashTransaction()
		{
		}
	}
}
