/// <summary>
/// The pilot's rank, as Master.getUserStat works it out from the mission and challenge results.
/// </summary>
public class UserStat
{
	/// <summary>
	/// Scenarios with all 6 missions won, 0..4.
	/// </summary>
	public int scenariosCompleted;

	/// <summary>
	/// Rank stars, one each 90 challenge stars, 0..4.
	/// </summary>
	public int starsAcquired;

	/// <summary>
	/// All challenge stars won; the achievements count it against 90, 180, 270 and 360.
	/// </summary>
	public int aircraftAquired;

	/// <summary>
	/// Localized rank title.
	/// </summary>
	public string title;
}
