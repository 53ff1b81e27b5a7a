/*
 * Holds where a challenge aircraft starts, as an angle, distance, heading angle and altitude, plus
 * whether it starts in flight; distance defaults to 6000 until the constructor replaces it.
 */
using UnityEngine;

public class ChallengerRelativePosition
{
	public bool startFling;
	public float positionAngle;
	public float directionAngle;
	public float altitude;

	public float distance = 6000f;

	public ChallengerRelativePosition(bool _startFling, float _positionAngle, float _distance, float _directionAngle, float _altitude)
	{
		startFling = _startFling;
		positionAngle = _positionAngle;
		distance = _distance;
		directionAngle = _directionAngle;
		altitude = _altitude;
	}
}
