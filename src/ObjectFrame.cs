using UnityEngine;

/// <summary>
/// One object's pose in one recorded replay frame. The subclasses add what each kind of object
/// needs to be replayed.
/// </summary>
public class ObjectFrame
{
	public Vector3 Position;
	public Vector3 EulerAngles;
}
