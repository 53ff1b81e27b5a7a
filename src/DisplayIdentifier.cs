/*
 * In Awake, stores this camera's render texture under DisplayName in a static map, and a repeated
 * name overwrites the earlier entry.
 */
using UnityEngine;
using System.Collections.Generic;
public class DisplayIdentifier:MonoBehaviour
{
	public string DisplayName;
	public static Dictionary<string,RenderTexture> mapping = new Dictionary<string, RenderTexture>();
	void Awake()
	{
		mapping[DisplayName] = GetComponent<Camera>().targetTexture;
	}
}
