using System;

namespace TorveRix.Sdk.Environment.Geo
{
    /// <summary>
    /// A unit of data that provides basic terminal location informtaion.
    /// </summary>
    internal class GeoLocation
    {
        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Gets or sets the horizontal accuracy.
        /// </summary>
        public double HorizontalAccuracy { get; set; }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        public DateTimeOffset TimeStamp { get; set; }
    }
}
