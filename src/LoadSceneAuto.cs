/*
 * At Start, sets Master.Aircraft from a non-empty testAircraft, optionally unloads unused assets,
 * then loads sceneName.
 */
using UnityEngine;
public class LoadSceneAuto:MonoBehaviour{
	public string sceneName;
	public string testAircraft;
	void Start(){
		if (!string.IsNullOrEmpty(testAircraft))
		{
			Master.Aircraft = testAircraft;
		} 
		if (QualitySet.forceMemoryRelease)
			Resources.UnloadUnusedAssets();
		Application.LoadLevel(sceneName);
	}
	void Update(){}
}
