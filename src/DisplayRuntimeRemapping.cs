/*
 * At Start, looks up DisplayName in DisplayIdentifier's map and, if present, puts that texture on
 * the shared material, which changes every renderer using it; a missing name leaves the material
 * unchanged.
 */
using UnityEngine;
public class DisplayRuntimeRemapping:MonoBehaviour
{
	public string DisplayName;
	void Start()
	{
		Debug.Log("Trying remapping Display:"+DisplayName);
		if (DisplayIdentifier.mapping.ContainsKey(DisplayName))
		{
			Debug.Log("Display:"+DisplayName+" remapping success");
			GetComponent<Renderer>().sharedMaterial.mainTexture = DisplayIdentifier.mapping[DisplayName];
		}
	}
}
