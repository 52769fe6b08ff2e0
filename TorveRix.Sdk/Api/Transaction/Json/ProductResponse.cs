/*
 * Newtonsoft target for one product line of a details reply; TransactionProductMapper copies every
 * value unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class ProductResponse
	{
		[JsonProperty("name")]
		public string Name { get; set; }

		/// <summary>
		/// All prices and totals are taken as the server sends them; nothing here recomputes
		/// TotalPrice from Price and Quantity.
		/// </summary>
		[JsonProperty("price")]
		public decimal Price { get; set; }

		[JsonProperty("vat_rate")]
		public decimal VatRate { get; set; }

		[JsonProperty("single_vat_amount")]
		public decimal SingleVatAmount { get; set; }

		[JsonProperty("price_with_vat")]
		public decimal PriceWithVat { get; set; }

		[JsonProperty("vat_amount")]
		public decimal VatAmount { get; set; }

		[JsonProperty("quantity")]
		public ulong Quantity { get; set; }

		[JsonProperty("total_price")]
		public decimal TotalPrice { get; set; }

		/// <summary>
		/// The property name differs from its key, total_with_vat.
		/// </summary>
		[JsonProperty("total_with_vat")]
		public decimal TotalPriceWithVat { get; set; }
	}
}
