using UnityEngine;

/// <summary>
/// One of the flat layers of an airport (base, runway asphalt, runway signs), which lie on top of
/// one another. AntiZFighting lifts each layer by its order times the current separation, so the
/// layers keep apart in the depth buffer.
/// </summary>
public class AntiZFightingLevel : MonoBehaviour
{
	/// <summary>
	/// The order of the layers from the bottom up; the value is the layer's multiple of the
	/// separation.
	/// </summary>
	public enum LevelTag
	{
		BaseAeroporto,
		RunWay,
		RunWaySign
	}

	public LevelTag level;
	private Vector3 basePosition;

	void Awake()
	{
		basePosition = transform.localPosition;
	}

	public void SetSeparation(float separation)
	{
		transform.localPosition = basePosition + Vector3.up * separation * (int)level;
	}
}
