/// <summary>
/// Flight state of an aircraft (Aircraft.Stato). In flight INVOLO; DECOLLO is the step that leaves
/// the ground; ATTERRAGGIO the first wheel touch; on the ground ATERRA, or ATTERRATOBASE once nearly
/// stopped, ATTERRATOHANGAR in the hangar; on water AMMARAGGIO then INMARE; ESPLOSO after a crash;
/// APPROACH is used by Aircraft_RU145. VOLO and ATTIVO are read by some files but never set.
/// ATTERRATO is read as the state in flight (the flight time counts in it, the gear moves in it),
/// so it is INVOLO under another name.
/// </summary>
public enum eAereoState
{
	INVOLO,
	DECOLLO,
	ATTERRAGGIO,
	ATERRA,
	ATTERRATOBASE,
	ATTERRATOHANGAR,
	AMMARAGGIO,
	INMARE,
	ESPLOSO,
	APPROACH,
	VOLO,
	ATTIVO,
	ATTERRATO = INVOLO
}
