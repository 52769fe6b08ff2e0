/*
 * Newtonsoft target for a card object; the card type stays a raw string, and last_4_digits maps to
 * LastFourDigits.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class CardResponse
	{
		[JsonProperty("last_4_digits")]
		public string LastFourDigits { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }
	}
}
