using UnityEngine;

/// <summary>
/// A pause in the sequence: accomplished once the given seconds have passed since the step
/// started.
/// </summary>
public class LevelStep_Wait : LevelStep
{
	private float seconds;

	public LevelStep_Wait(float _seconds) : base(null)
	{
		seconds = _seconds;
	}

	public override bool isAccomplished()
	{
		return Time.time >= startTime + seconds;
	}
}
