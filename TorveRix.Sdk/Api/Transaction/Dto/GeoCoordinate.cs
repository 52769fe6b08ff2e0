/*
 * Immutable latitude/longitude box given by its southwest and northeast corners, all as decimals
 * set once through the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class GeoCoordinate
	{
		public Decimal SouthwestLng { get; }
		public Decimal SouthwestLat { get; }
		public Decimal NortheastLng { get; }
		public Decimal NortheastLat { get; }

		/// <summary>
		/// Values are stored as given, and nothing checks that the southwest corner lies below or
		/// to the left of the northeast one.
		/// </summary>
		public GeoCoordinate(Decimal southwestLng, Decimal southwestLat, Decimal northeastLng, Decimal northeastLat)
		{
			SouthwestLng = southwestLng;
			SouthwestLat = southwestLat;
			NortheastLng = northeastLng;
			NortheastLat = northeastLat;
		}
	}
}
