/// <summary>
/// Where the navigation instruments point: an airport (or a place of the airport list) by its
/// ident, and the runway end (the runwayOrder of its RW_ILS) to land on, or -1 for the place alone.
/// </summary>
public class RW_NavigationTarget
{
	public string Ident;
	public int Runway = -1;

	public RW_NavigationTarget(string ident)
	{
		Ident = ident;
	}

	public RW_NavigationTarget(string ident, int runway)
	{
		Ident = ident;
		Runway = runway;
	}
}
