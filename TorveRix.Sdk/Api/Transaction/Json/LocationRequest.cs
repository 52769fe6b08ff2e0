/*
 * Position sent with a cash transaction, as doubles under the lon, lat and horizontal_accuracy
 * keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	public class LocationRequest
	{
		[JsonProperty("lon")]
		public Double Longitude { get; set; }

		[JsonProperty("lat")]
		public Double Latitude { get; set; }

		[JsonProperty("horizontal_accuracy")]
		public Double HorizontalAccuracy { get; set; }
	}
}
