using UnityEngine;

/// <summary>
/// A wheel in one replay frame: the wheel mesh pose (local position, world angles), the aircraft
/// speed, whether the wheel is broken, and the skid, deflate and terrain effects to play again.
/// </summary>
public class WheelObjectFrame : ObjectFrame
{
	public Vector3 aircraftVelocity;
	public bool broken;
	public float skidVelocity;
	public float deflateVelocity;
	public float terrainVolume;
	public float lastTerrainVelocity;
}
