/*
 * Newtonsoft target for the elv_account object of a transaction details reply; all four values,
 * including sort code and sequence number, stay strings.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class ElvAccountResponse
	{
		[JsonProperty("sort_code")]
		public string SortCode { get; set; }

		[JsonProperty("last_4_digits")]
		public string LastFourDigits { get; set; }

		[JsonProperty("sequence_no")]
		public string SequenceNo { get; set; }

		[JsonProperty("iban")]
		public string IBAN { get; set; }
	}
}
