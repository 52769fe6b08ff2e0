/*
 * Converts an environment GeoLocation into the GeoLocationRequest of the gateway's Json.Base
 * namespace.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Environment.Geo;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface IGeoLocationRequestMapper
    {
        GeoLocationRequest FromGeoLocation(GeoLocation geoLocation);
    }
}
