using UnityEngine;

/// <summary>
/// Airport to airport: the time from the start until the aircraft stands still at the destination
/// airport, within ARRIVALDISTANCE of it; lower is better. The navigation points to the
/// destination.
/// </summary>
public class ChallengerController_Airport2Airport : ChallengerController
{
	private const float ARRIVALDISTANCE = 5000f;

	private string destinationIdent;
	private Vector3 destination;

	public ChallengerController_Airport2Airport(string _destinationIdent)
	{
		destinationIdent = _destinationIdent;
	}

	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		RW_Airport airport = RW_Main.getAirport(destinationIdent);
		destination = RW_WorldManager.instance.WorldPositionFromCoords(airport.Latitude, airport.Longitude);
		StateManager.ActiveStateManager.SetMissionTarget(new RW_NavigationTarget(destinationIdent));
	}

	protected override void Measure()
	{
		currentValue = elapsedTime;
		if (isStopped && groundDistance(aircraft.transform.position, destination) < ARRIVALDISTANCE)
		{
			Success(elapsedTime);
		}
	}
}
