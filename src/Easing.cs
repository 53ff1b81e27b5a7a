using UnityEngine;

/// <summary>
/// Easing curves over EasingType (TCN_Engine.cs).
/// </summary>
public static class Easing
{
	/// <summary>
	/// Maps a linear step (0 to 1) onto the slow-starting curve of the given type: for example 0.5
	/// gives 0.25 with Quadratic and 0.0625 with Quartic. Step jumps from 0 to 1 at 0.5.
	/// </summary>
	public static float EaseIn(float linearStep, EasingType type)
	{
		switch (type)
		{
			case EasingType.Step:
				return linearStep < 0.5f ? 0f : 1f;
			case EasingType.Sine:
				return 1f - Mathf.Cos(linearStep * Mathf.PI * 0.5f);
			case EasingType.Quadratic:
				return linearStep * linearStep;
			case EasingType.Cubic:
				return linearStep * linearStep * linearStep;
			case EasingType.Quartic:
				return linearStep * linearStep * linearStep * linearStep;
			case EasingType.Quintic:
				return linearStep * linearStep * linearStep * linearStep * linearStep;
			default:
				return linearStep;
		}
	}
}
