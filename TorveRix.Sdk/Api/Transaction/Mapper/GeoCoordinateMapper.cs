/*
 * Formats a bounding box as a single comma-separated value for the history query's geo_coordinates
 * parameter.
 */
using System.Globalization;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class GeoCoordinateMapper : IGeoCoordinateMapper
	{
		public string ToCsv(GeoCoordinate coordinate)
		{
			// The order is southwest longitude, southwest latitude, northeast longitude, northeast
			// latitude. Invariant culture keeps the decimal separator a dot whatever the machine's
			// locale, e.g. 13.4,52.5,13.5,52.6.
			return
				$"{coordinate.SouthwestLng.ToString(CultureInfo.InvariantCulture)}," +
				$"{coordinate.SouthwestLat.ToString(CultureInfo.InvariantCulture)}," +
				$"{coordinate.NortheastLng.ToString(CultureInfo.InvariantCulture)}," +
				$"{coordinate.NortheastLat.ToString(CultureInfo.InvariantCulture)}";
		}
	}
}
