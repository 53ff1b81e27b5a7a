using System;
using UnityEngine;

/// <summary>
/// Runs an action of the mission once each time the step is entered, delayFromStart seconds after
/// it starts (at once without a delay), then passes on.
/// </summary>
public class LevelStep_Do : LevelStep
{
	private Action action;
	private bool done;

	public LevelStep_Do(Action _action) : base(null)
	{
		action = _action;
	}

	public override void Init()
	{
		base.Init();
		done = false;
		runIfDue();
	}

	public override void Update()
	{
		runIfDue();
		base.Update();
	}

	public override bool isAccomplished()
	{
		return done;
	}

	private void runIfDue()
	{
		if (!done && Time.time >= startTime + delayFromStart)
		{
			done = true;
			action();
		}
	}
}
