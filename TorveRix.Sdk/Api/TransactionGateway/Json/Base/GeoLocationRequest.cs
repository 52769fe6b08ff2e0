/*
 * JSON geolocation with latitude and longitude sent as lat and lon, a horizontal accuracy, and a
 * timestamp that is already formatted as a string.
 */
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.Base
{
    internal class GeoLocationRequest
    {
        [JsonProperty("lat")]
        public double Latitude { get; set; }

        [JsonProperty("lon")]
        public double Longitude { get; set; }

        [JsonProperty("horizontal_accuracy")]
        public double HorizontalAccuracy { get; set; }

        [JsonProperty("time_stamp")]
        public string TimeStamp { get; set; }
    }
}
