/*
 * One line item of a cash transaction request, serialised under custom_items.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	public class CustomItem
	{
		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("quantity")]
		public int Quantity { get; set; }

		/// <summary>
		/// Nullable, so an item can carry no VAT id; under default serializer settings a null value
		/// is written as JSON null.
		/// </summary>
		[JsonProperty("vat_id")]
		public ulong? VatId { get; set; }

		[JsonProperty("amount")]
		public decimal Amount { get; set; }
	}
}
