using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// An airport of the world, as RW_Main reads it from Resources/rworld/airports: where it is, what
/// it is called, and its runways, from which RW_WorldManager builds the airport and its RW_ILS.
/// </summary>
public class RW_Airport : RW_Waypoint
{
	/// <summary>
	/// A runway by its centre, its true heading from the Designator1 end to the Designator2 end,
	/// its length and its width in metres.
	/// </summary>
	public class Runway
	{
		public string Designator1;
		public string Designator2;
		public float Latitude;
		public float Longitude;
		public float Heading;
		public float Length;
		public float Width;
	}

	public string Name;
	public string City;
	public string Country;
	public string Continent;

	/// <summary>
	/// Height above sea level in metres.
	/// </summary>
	public float Elevation;

	public List<Runway> Runways = new List<Runway>();

	/// <summary>
	/// True heading of the main (first) runway; the map draws the airport turned by it.
	/// </summary>
	public float Orientation
	{
		get
		{
			return (Runways.Count > 0) ? Runways[0].Heading : 0f;
		}
	}

	public override bool isAirport
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// The position in decimal degrees, e.g. "45.3957° N 10.8885° E".
	/// </summary>
	public string ToDecimalGradeString()
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:0.0000}° {1} {2:0.0000}° {3}",
			Mathf.Abs(Latitude), (Latitude < 0) ? "S" : "N",
			Mathf.Abs(Longitude), (Longitude < 0) ? "W" : "E");
	}
}
