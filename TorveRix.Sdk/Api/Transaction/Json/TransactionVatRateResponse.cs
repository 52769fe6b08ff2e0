/*
 * One entry of a details reply's vat_rates list: a rate with its net, vat and gross amounts,
 * copied unchanged by TransactionVatRateMapper.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class TransactionVatRateResponse
	{
		[JsonProperty("rate")]
		public decimal Rate { get; set; }

		[JsonProperty("net")]
		public decimal Net { get; set; }

		[JsonProperty("vat")]
		public decimal Vat { get; set; }

		[JsonProperty("gross")]
		public decimal Gross { get; set; }
	}
}
