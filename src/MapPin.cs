/// <summary>
/// A pin on a map (world map, in-flight map): an airport, a city, a route point or the selection
/// marker, at a latitude and longitude, drawn with the prefab named ResourceName. The map manager
/// places and shows the pins; Force overrides its rule of hiding pins that overlap others.
/// </summary>
public class MapPin
{
	public const string CITY_ID_PREFIX = "CITY_";

	public enum ForceType
	{
		None,
		DontMatchColliding,
		ShowAlways,
		ForceHide
	}

	public string Id;
	public float Latitude;
	public float Longitude;
	public float Orientation;
	public float MaxZoom;
	public float MinZoom;
	public string Label;
	public string Description;
	public string ResourceName;
	public int Layer;
	public ForceType Force;
	public int Depth;
	public RW_Airport Airport;

	public MapPin(string id, float latitude, float longitude, float orientation, float maxZoom, float minZoom, string label, string description, string resourceName, int layer, ForceType force, int depth = 0, RW_Airport airport = null)
	{
		Id = id;
		Latitude = latitude;
		Longitude = longitude;
		Orientation = orientation;
		MaxZoom = maxZoom;
		MinZoom = minZoom;
		Label = label;
		Description = description;
		ResourceName = resourceName;
		Layer = layer;
		Force = force;
		Depth = depth;
		Airport = airport;
	}

	/// <summary>
	/// Where the pin is; moving a pin means changing Latitude and Longitude.
	/// </summary>
	public RW_Coordinate Coordinate
	{
		get { return new RW_Coordinate(Longitude, Latitude); }
	}
}
