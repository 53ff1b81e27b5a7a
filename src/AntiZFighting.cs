using UnityEngine;

/// <summary>
/// Keeps the stacked layers of an airport (its AntiZFightingLevel children) apart in proportion to
/// the height of the active camera above the airport: depth precision falls with distance, so a
/// camera 1000 m up separates the layers by 1 m each, while on the ground they stay a few
/// millimetres apart.
/// </summary>
public class AntiZFighting : MonoBehaviour
{
	public float separationPerMetre = 0.001f;
	private AntiZFightingLevel[] levels;

	// The layers are tagged right after this component is added, so they are collected here.
	void Start()
	{
		levels = GetComponentsInChildren<AntiZFightingLevel>();
	}

	void LateUpdate()
	{
		float height = Mathf.Abs(Level.ActiveLevel.getActiveCamera().transform.position.y - transform.position.y);
		foreach (AntiZFightingLevel layer in levels)
		{
			layer.SetSeparation(height * separationPerMetre);
		}
	}
}
