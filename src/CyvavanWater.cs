using UnityEngine;

/// <summary>
/// The sea surface. The water mesh is kept under the aircraft (OceanMove), so its texture drifts
/// against the aircraft's horizontal motion to show the water passing by: in play from the
/// aircraft's Velocity each frame, in a replay from the recorded velocity through ReplayUpdate.
/// </summary>
public class CyvavanWater : MonoBehaviour
{
	public Material waterMaterial;
	/// <summary>
	/// Texture repeats per metre of water.
	/// </summary>
	public float textureScale = 0.002f;
	private Vector2 offset;

	void Update()
	{
		// Frozen while paused; during a replay the replay frames move it.
		if (Master.Paused || Master.Replay)
		{
			return;
		}
		Flow(Level.ActiveLevel.ActiveAircraft.Velocity, Time.deltaTime);
	}

	public void ReplayUpdate(Vector3 velocity, float deltaTime)
	{
		Flow(velocity, deltaTime);
	}

	private void Flow(Vector3 velocity, float deltaTime)
	{
		offset -= new Vector2(velocity.x, velocity.z) * textureScale * deltaTime;
		waterMaterial.SetTextureOffset("_MainTex", offset);
	}
}
