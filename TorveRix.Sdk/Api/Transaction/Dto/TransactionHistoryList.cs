/*
 * Wrapper around a list of history items; Items stays null until code in this assembly assigns it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionHistoryList
	{
		public List<TransactionHistoryItem> Items { get; internal set; }

		internal TransactionHistoryList()
		{
		}
	}
}
