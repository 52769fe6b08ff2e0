/*
 * One link attached to a transaction, given as relation, target and type strings; only code in
 * this assembly creates it.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionLink
	{
		public string Rel { get; internal set; }
		public string Href { get; internal set; }
		public string Type { get; internal set; }

		internal TransactionLink()
		{
		}
	}
}
