/// <summary>
/// Landing gear (and folding wings) state: UP and DOWN at rest, TOUP and TODOWN while moving (9 s),
/// UNLOCK while a gear repair is being tried.
/// </summary>
public enum eGearState
{
	UP,
	TOUP,
	DOWN,
	TODOWN,
	UNLOCK
}
