using UnityEngine;

/// <summary>
/// Moves the external view for a scripted moment, the way the missions force it (CameraTouch):
/// Up swings the camera below and nearer the aircraft so that it looks up at the sky above it;
/// Reset gives the view back to the player. Passes on at once.
/// </summary>
public class LevelStep_LookAt : LevelStep
{
	public enum Lookable
	{
		Up,
		Reset
	}

	private Lookable lookable;
	private bool done;

	public LevelStep_LookAt(Lookable _lookable) : base(null)
	{
		lookable = _lookable;
	}

	public override void Init()
	{
		base.Init();
		CameraTouch c = Level.ActiveLevel.touchCamera;
		if (lookable == Lookable.Up)
		{
			c.ForcePanAndZoom = true;
			c.ForcedPanAngle = new Vector2(0f, -1f);
			c.ForcedZoom = -0.5f;
		}
		else
		{
			c.ForcePanAndZoom = false;
			c.Reset();
		}
		InputManager.ActiveInputManager.SetViewBase();
		done = true;
	}

	public override bool isAccomplished()
	{
		return done;
	}
}
