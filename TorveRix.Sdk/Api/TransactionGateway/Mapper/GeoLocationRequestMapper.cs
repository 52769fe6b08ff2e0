using System.Globalization;
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Environment.Geo;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class GeoLocationRequestMapper : IGeoLocationRequestMapper
    {
        /// <summary>
        /// Maps the location; without a location (no sensor) the request stays empty, as it always goes into the JSON-RPC params.
        /// </summary>
        public GeoLocationRequest FromGeoLocation(GeoLocation geoLocation)
        {
            if (geoLocation == null) return new GeoLocationRequest();

            // The time stamp is written in the invariant round-trip "o" format, so it parses back
            // exactly. Coordinates and accuracy pass unchanged.
            return new GeoLocationRequest
            {
                Latitude = geoLocation.Latitude,
                Longitude = geoLocation.Longitude,
                HorizontalAccuracy = geoLocation.HorizontalAccuracy,
                TimeStamp = geoLocation.TimeStamp.ToString("o", CultureInfo.InvariantCulture)
            };
        }
    }
}
