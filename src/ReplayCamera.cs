using UnityEngine;

/// <summary>
/// A camera place of the level scene for the replay; Level_Replay finds them all when a replay
/// starts, and enables the one it shows. While enabled in a replay it holds the level's main camera
/// at its own place, names itself on the replay view and, at each replayed frame (AnimationStep),
/// turns toward what the replay follows (Aircraft.replayCameraDynamicTarget: the aircraft, or its
/// wreck once it has exploded). Important cameras can open a replay, AlwaysInclude keeps a far
/// camera in the View cycle, and UseLowShadows asks the aircraft's shadow for its low setting.
/// </summary>
public class ReplayCamera : MonoBehaviour
{
	public string ReplayCameraName = string.Empty;
	public bool Important;
	public bool AlwaysInclude;
	public bool UseLowShadows;

	protected virtual void OnEnable()
	{
		// The scene's cameras are enabled while flying too; only a replay hands them the main camera.
		if (!Master.Replay || Level.ActiveLevel == null)
		{
			return;
		}

		Transform mainCamera = Level.ActiveLevel.MainCamera.transform;
		mainCamera.parent = transform;
		mainCamera.localPosition = Vector3.zero;
		mainCamera.localEulerAngles = Vector3.zero;

		MenuViewReplay menuReplay = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
		if (menuReplay != null)
		{
			menuReplay.CameraTitle.text = ReplayCameraName;
		}

		AnimationStep();
	}

	public virtual void AnimationStep()
	{
		Transform target = Target;
		if (target != null)
		{
			transform.LookAt(target);
		}
	}

	protected ReplayCameraDynamicTarget DynamicTarget
	{
		get { return Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget; }
	}

	protected Transform Target
	{
		get { return DynamicTarget.target; }
	}
}
