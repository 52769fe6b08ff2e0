using TorveRix.Sdk.Shared.Date;
using System;
using System.Device.Location;
using Unity;

namespace TorveRix.Sdk.Environment.Geo
{
    /// <summary>
    /// A service that provides access to underlying geo location data.
    /// </summary>
    internal class GeoLocationService : IGeoLocationService
    {
        [Dependency]
        public IGeoPositionWatcher<GeoCoordinate> GeoCoordinateWatcher { get; set; }

        [Dependency]
        public IClock Clock { get; set; }

        /// <summary>
        /// Gets geo location data.
        /// </summary>
        /// <returns>
        /// A GeoLocation object.
        /// </returns>
        public GeoLocation GetGeoLocation()
        {
            // Waits at most 1.5 s. The true argument suppresses the permission prompt. A failed
            // start returns null, so callers must handle a missing location.
            bool wasSuccessfullyStarted = GeoCoordinateWatcher.TryStart(true, TimeSpan.FromMilliseconds(1500));

            if (!wasSuccessfullyStarted)
            {
                return null;
            }

            // TimeStamp is the local clock when read, not the time of the fix.
            return new GeoLocation
            {
                HorizontalAccuracy = GeoCoordinateWatcher.Position.Location.HorizontalAccuracy,
                Latitude = GeoCoordinateWatcher.Position.Location.Latitude,
                Longitude = GeoCoordinateWatcher.Position.Location.Longitude,
                TimeStamp = Clock.Now()
            };
        }
    }
}
