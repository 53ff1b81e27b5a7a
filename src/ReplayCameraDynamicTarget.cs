using UnityEngine;

/// <summary>
/// What a dynamic replay camera follows: the object and the velocity it moves with.
/// </summary>
public class ReplayCameraDynamicTarget
{
	public Transform target;
	public Vector3 velocity;
}
