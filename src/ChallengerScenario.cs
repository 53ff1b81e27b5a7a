/*
 * Extends a relative start position with the airport ident and runway direction flag; the second
 * constructor copies every field of an existing position, so each scenario holds its own values.
 */
using UnityEngine;

public class ChallengerScenario : ChallengerRelativePosition
{
	public string airportIdent = "VRMM";
	public bool reverse;

	public ChallengerScenario(string ident, bool _reverse, bool _startFling, float _positionAngle, float _distance, float _directionAngle, float _altitude)
		: base(_startFling, _positionAngle, _distance, _directionAngle, _altitude) 
	{
		airportIdent = ident;
		reverse = _reverse;
	}

	public ChallengerScenario(string ident, bool _reverse, ChallengerRelativePosition position)
		: base(position.startFling, position.positionAngle, position.distance, position.directionAngle, position.altitude)
	{
		airportIdent = ident;
		reverse = _reverse;
	}
}
