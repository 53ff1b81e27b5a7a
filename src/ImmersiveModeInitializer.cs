/*
 * Registers the current activity with ImmersiveMode when this object awakes.
 */
using UnityEngine;

public class ImmersiveModeInitializer : MonoBehaviour {

	void Awake()
	{
		ImmersiveMode.AddCurrentActivity();
	}
}
