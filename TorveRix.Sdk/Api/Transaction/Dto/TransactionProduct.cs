/*
 * One product line of a transaction, with unit and total prices both with and without VAT. All
 * amounts are stored as given; nothing here computes them from Quantity or VatRate.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionProduct
	{
		public string Name { get; internal set; }
		public decimal Price { get; internal set; }
		public decimal VatRate { get; internal set; }
		public decimal SingleVatAmount { get; internal set; }
		public decimal PriceWithVat { get; internal set; }
		public decimal VatAmount { get; internal set; }
		public ulong Quantity { get; internal set; }
		public decimal TotalPrice { get; internal set; }
		public decimal TotalPriceWithVat { get; internal set; }

		internal TransactionProduct()
		{
		}
	}
}
