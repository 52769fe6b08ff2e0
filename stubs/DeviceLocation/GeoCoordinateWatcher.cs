// Stand-in for System.Device.Location (System.Device.dll of .NET Framework, missing in Mono): the machine's position
// comes from the environment variables TORVERIX_LATITUDE and TORVERIX_LONGITUDE (decimal degrees); without them
// TryStart fails as on a machine without a location sensor.
using System.Globalization;

namespace System.Device.Location
{
    public enum GeoPositionAccuracy
    {
        High = 1
    }

    public class GeoCoordinate
    {
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>Accuracy in metres; a position given by the environment is taken as exact.</summary>
        public double HorizontalAccuracy { get; set; }
    }

    public class GeoPosition<T>
    {
        public GeoPosition(DateTimeOffset timestamp, T position)
        {
            Timestamp = timestamp;
            Location = position;
        }

        public DateTimeOffset Timestamp { get; set; }
        public T Location { get; set; }
    }

    public interface IGeoPositionWatcher<T>
    {
        GeoPosition<T> Position { get; }

        bool TryStart(bool suppressPermissionPrompt, TimeSpan timeout);
    }

    public class GeoCoordinateWatcher : IGeoPositionWatcher<GeoCoordinate>
    {
        public const string LatitudeVariable = "TORVERIX_LATITUDE";
        public const string LongitudeVariable = "TORVERIX_LONGITUDE";

        public GeoCoordinateWatcher(GeoPositionAccuracy desiredAccuracy)
        {
        }

        public GeoPosition<GeoCoordinate> Position { get; private set; }

        public bool TryStart(bool suppressPermissionPrompt, TimeSpan timeout)
        {
            if (!TryRead(LatitudeVariable, out var latitude) || !TryRead(LongitudeVariable, out var longitude))
                return false;

            Position = new GeoPosition<GeoCoordinate>(DateTimeOffset.Now, new GeoCoordinate(latitude, longitude));
            return true;
        }

        private static bool TryRead(string variable, out double value)
        {
            return double.TryParse(Environment.GetEnvironmentVariable(variable), NumberStyles.Float,
                CultureInfo.InvariantCulture, out value);
        }
    }
}
