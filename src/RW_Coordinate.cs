using UnityEngine;

/// <summary>
/// A point on the Earth in degrees. The difference of two coordinates is their great-circle
/// distance in kilometres.
/// </summary>
public class RW_Coordinate
{
	public const float EarthRadiusKm = 6371f;

	public float Longitude;
	public float Latitude;

	public RW_Coordinate(float longitude, float latitude)
	{
		Longitude = longitude;
		Latitude = latitude;
	}

	/// <summary>
	/// Great-circle (haversine) distance in kilometres, e.g. LICJ to LIPX is about 820.
	/// </summary>
	public static float operator -(RW_Coordinate a, RW_Coordinate b)
	{
		float lat1 = a.Latitude * Mathf.Deg2Rad;
		float lat2 = b.Latitude * Mathf.Deg2Rad;
		float dLat = (b.Latitude - a.Latitude) * Mathf.Deg2Rad;
		float dLon = (b.Longitude - a.Longitude) * Mathf.Deg2Rad;
		float h = Mathf.Sin(dLat / 2) * Mathf.Sin(dLat / 2) + Mathf.Cos(lat1) * Mathf.Cos(lat2) * Mathf.Sin(dLon / 2) * Mathf.Sin(dLon / 2);
		return 2 * EarthRadiusKm * Mathf.Asin(Mathf.Min(1f, Mathf.Sqrt(h)));
	}

	public static explicit operator RW_Coordinate(RW_Waypoint point)
	{
		return new RW_Coordinate(point.Longitude, point.Latitude);
	}
}
