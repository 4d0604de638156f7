/*
 * Computes an approximate straight-line distance between two points given in degrees, and opens
 * the device's map app at a point through Xamarin.Essentials.
 */
using System;
using Xamarin.Essentials;

namespace LanmeRix.Services.Map
{
    public class Map : IMap
    {
        /// <summary>
        /// The argument order is longitude then latitude for each point, the reverse of
        /// ShowPositionInMap.
        /// </summary>
        public double GetDistanceBetweenPositions(double long1InDegrees, double lat1InDegrees, double long2InDegrees, double lat2InDegrees)
        {
            var deltaLat = lat1InDegrees - lat2InDegrees;
            var deltaLong = long1InDegrees - long2InDegrees;
            var distanceLat = deltaLat * 60 * 1852;
            // Each degree is scaled by 60 * 1852 = 111,120, and the longitude gap is also shrunk
            // by the cosine of the first latitude only. For example, a 0.01 degree latitude gap
            // alone gives 1,111.2.
            var distanceLong = deltaLong * Math.Cos(lat1InDegrees * Math.PI / 180) * 60 * 1852;

            // Treats the two gaps as legs of a flat right triangle.
            var distance = Math.Sqrt(Math.Pow(distanceLat, 2) + Math.Pow(distanceLong, 2));
            return distance;
        }

        public void ShowPositionInMap(double latitude, double longitude, string name)
        {
            var location = new Location(latitude, longitude);
            var options = new MapLaunchOptions { Name = name };
            Xamarin.Essentials.Map.OpenAsync(location, options);
        }
    }
}
