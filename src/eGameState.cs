/// <summary>
/// Where the game is: in the menus, loading a level, flying it, or at its end (won or failed).
/// </summary>
public enum eGameState
{
	MENU,
	INTRO,
	PLAYING,
	WIN,
	GAMEOVER
}
