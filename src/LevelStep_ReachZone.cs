/// <summary>
/// Taxiing into a zone on the ground: accomplished while the aircraft's nose is inside the
/// StopZoneDetector whose zoneTag is the one given. Mission 0600 also polls it and sends the
/// player back when the aircraft has left the zone.
/// </summary>
public class LevelStep_ReachZone : LevelStep
{
	private string zoneTag;

	public LevelStep_ReachZone(TextMessageEntity _message, string _zoneTag, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		zoneTag = _zoneTag;
	}

	public override bool isAccomplished()
	{
		return StopZoneDetector.aircraftIsInside && StopZoneDetector.currentZoneTag == zoneTag;
	}
}
