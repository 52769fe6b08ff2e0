/*
 * Position read back from a details reply under the same keys as LocationRequest, but as decimals.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class LocationResponse
	{
		[JsonProperty("lat")]
		public decimal Latitude { get; set; }

		[JsonProperty("lon")]
		public decimal Longitude { get; set; }

		[JsonProperty("horizontal_accuracy")]
		public decimal HorizontalAccuracy { get; set; }
	}
}
