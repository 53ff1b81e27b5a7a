/// <summary>
/// A city of the world, as RW_Main reads it from Resources/rworld/airports; the world map shows
/// its name where it lies.
/// </summary>
public class RW_City
{
	public string Name;
	public float Latitude;
	public float Longitude;
}
