using UnityEngine;

/// <summary>
/// A replay camera that goes along with what the replay follows: it waits ahead on the target's
/// path, beside it and above it, and watches it pass; once the target is farther from it than it
/// was when the camera took its place, the camera moves ahead again (Reset).
/// </summary>
public class ReplayCameraDynamic : ReplayCamera
{
	// Seconds of flight ahead of the target, and the offset beside and above its path, in metres.
	private const float LeadSeconds = 4f;
	private const float SideOffset = 40f;
	private const float HeightOffset = 12f;

	private float resetDistance;

	protected override void OnEnable()
	{
		if (Master.Replay && Level.ActiveLevel != null)
		{
			Reset();
		}
		base.OnEnable();
	}

	/// <summary>
	/// Takes a new place ahead of the target, on the right of its path.
	/// </summary>
	public void Reset()
	{
		Transform target = Target;
		if (target == null)
		{
			return;
		}

		Vector3 velocity = DynamicTarget.velocity;
		Vector3 heading = new Vector3(velocity.x, 0f, velocity.z);
		if (heading.sqrMagnitude < 0.01f)
		{
			heading = new Vector3(target.forward.x, 0f, target.forward.z);
		}
		if (heading.sqrMagnitude < 0.0001f)
		{
			heading = Vector3.forward;
		}
		Vector3 side = Vector3.Cross(Vector3.up, heading.normalized);

		transform.position = target.position + velocity * LeadSeconds + side * SideOffset + Vector3.up * HeightOffset;
		transform.LookAt(target);
		resetDistance = Vector3.Distance(transform.position, target.position);
	}

	public override void AnimationStep()
	{
		Transform target = Target;
		if (target != null && Vector3.Distance(transform.position, target.position) > resetDistance + 1f)
		{
			Reset();
		}
		base.AnimationStep();
	}
}
