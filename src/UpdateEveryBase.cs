using UnityEngine;

/// <summary>
/// Base of the components that refresh on a slower schedule than every frame (cockpit alarms,
/// labels, wipers...): while enabled, UpdateEvery is called every updateEvery seconds, the first
/// time at once.
/// </summary>
public class UpdateEveryBase : MonoBehaviour
{
	public float updateEvery = 0.1f;

	protected virtual void OnEnable()
	{
		InvokeRepeating("UpdateEvery", 0f, updateEvery);
	}

	// Invokes outlive a disable, so they are cancelled here; otherwise enabling again would add a
	// second schedule.
	void OnDisable()
	{
		CancelInvoke();
	}

	protected virtual void UpdateEvery()
	{
	}
}
