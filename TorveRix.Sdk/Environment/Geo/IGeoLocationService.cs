namespace TorveRix.Sdk.Environment.Geo
{
    /// <summary>
    /// A service that provides access to underlying geo location data.
    /// </summary>
    internal interface IGeoLocationService
    {
        /// <summary>
        /// Gets geo location data.
        /// </summary>
        /// <returns>
        /// A GeoLocation object.
        /// </returns>
        GeoLocation GetGeoLocation();
    }
}
