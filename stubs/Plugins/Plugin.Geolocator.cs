// Device stand-in for Plugin.Geolocator, which no registry here serves: the position is the one
// given by the settings (environment variables) LANMERIX_LATITUDE and LANMERIX_LONGITUDE; with
// none given the device has no location.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    /// <summary>
    /// A place on Earth.
    /// </summary>
    public class Position
    {
        /// <summary>
        /// Gets or sets the latitude in degrees.
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitude in degrees.
        /// </summary>
        public double Longitude { get; set; }
    }

    /// <summary>
    /// The device's location.
    /// </summary>
    public interface IGeolocator
    {
        /// <summary>
        /// Gets whether the device can locate itself.
        /// </summary>
        bool IsGeolocationAvailable { get; }

        /// <summary>
        /// Gets whether location is turned on.
        /// </summary>
        bool IsGeolocationEnabled { get; }

        /// <summary>
        /// Gets or sets the accuracy wanted, in metres.
        /// </summary>
        double DesiredAccuracy { get; set; }

        /// <summary>
        /// Gets the current position.
        /// </summary>
        Task<Position> GetPositionAsync(TimeSpan timeout);
    }
}

namespace Plugin.Geolocator
{
    using Plugin.Geolocator.Abstractions;

    /// <summary>
    /// The device's geolocator.
    /// </summary>
    public static class CrossGeolocator
    {
        /// <summary>
        /// Gets the geolocator.
        /// </summary>
        public static IGeolocator Current { get; } = new SettingsGeolocator();

        private class SettingsGeolocator : IGeolocator
        {
            public bool IsGeolocationAvailable => Read("LANMERIX_LATITUDE") != null && Read("LANMERIX_LONGITUDE") != null;

            public bool IsGeolocationEnabled => IsGeolocationAvailable;

            public double DesiredAccuracy { get; set; }

            public Task<Position> GetPositionAsync(TimeSpan timeout)
            {
                if (!IsGeolocationAvailable)
                {
                    throw new InvalidOperationException("No position is available.");
                }

                return Task.FromResult(new Position { Latitude = Read("LANMERIX_LATITUDE").Value, Longitude = Read("LANMERIX_LONGITUDE").Value });
            }

            private static double? Read(string name)
            {
                return double.TryParse(Environment.GetEnvironmentVariable(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;
            }
        }
    }
}
