using UnityEngine;

/// <summary>
/// A point of the world that a flight plan can fly over and the world map can show: an airport
/// (RW_Airport) or a navigation point of a world tile (RW_Main.LoadWaypoints), drawn with the icon
/// IconId of the waypoint atlas.
/// </summary>
public class RW_Waypoint
{
	/// <summary>
	/// Position in the list the point was read into, from 1.
	/// </summary>
	public int uid;

	public string Ident;
	public string Description;
	public int IconId;
	public float Latitude;
	public float Longitude;

	public virtual bool isAirport
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Longitude as x and latitude as y, as the world tiles' coordinate rectangles hold them.
	/// </summary>
	public Vector2 Coordinate
	{
		get
		{
			return new Vector2(Longitude, Latitude);
		}
	}

	public override string ToString()
	{
		return Ident;
	}
}
