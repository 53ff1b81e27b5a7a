/// <summary>
/// What falls or hangs in the air. The order is the one of the weather type slider in MenuViewMeteo
/// (normal, fog, rain, storm, snow), which RW_Weather.GetFromSettings reads back.
/// </summary>
public enum RW_WeatherType
{
	Clear,
	Fog,
	Rain,
	Storm,
	Snow
}
