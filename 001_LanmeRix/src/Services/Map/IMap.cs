/*
 * Map distance and display for latitude-longitude positions.
 */
namespace LanmeRix.Services.Map
{
	public interface IMap
	{
		/// <summary>
		/// Each point is passed longitude first, the reverse of ShowPositionInMap.
		/// </summary>
		double GetDistanceBetweenPositions(
			double long1InDegrees,
			double lat1InDegrees,
			double long2InDegrees,
			double lat2InDegrees);

		void ShowPositionInMap(double latitude, double longitude, string name);
	}
}
