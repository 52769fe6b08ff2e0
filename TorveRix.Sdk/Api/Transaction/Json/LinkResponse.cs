/*
 * One rel, href and type triple from the links list of a details reply, all kept as strings.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class LinkResponse
	{
		[JsonProperty("rel")]
		public string Rel { get; set; }

		[JsonProperty("href")]
		public string Href { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }
	}
}
