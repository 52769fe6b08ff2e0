/*
 * VAT breakdown for one rate, as net, VAT and gross amounts; the values are stored, not computed
 * here.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionVatRate
	{
		public decimal Rate { get; internal set; }
		public decimal Net { get; internal set; }
		public decimal Vat { get; internal set; }
		public decimal Gross { get; internal set; }

		internal TransactionVatRate()
		{
		}
	}
}
