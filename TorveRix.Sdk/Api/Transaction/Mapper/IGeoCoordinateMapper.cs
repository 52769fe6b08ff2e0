using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Latitude comes first, then longitude, with no space; swapping them would misplace the
    /// location.
    /// </summary>
    internal interface IGeoCoordinateMapper
    {
        /// <summary>
        /// Converts a GeoCoordinate DTO to a comma separated value string.
        /// For example, "1.0,2.0" for GeoCoordinate{Latitude = 1.0, Longitude = 2.0}
        /// </summary>
        /// <param name="coordinate">The GeoCoordiate DTO to convert to a string.</param>
        /// <returns>The comma separated value (CSV) string representation of the coordinate.</returns>
        string ToCsv(GeoCoordinate coordinate);
    }
}
