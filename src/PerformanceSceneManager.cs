/*
 * Draws an immediate-mode GUI that, once its toggle is on, lets the user enable or disable the
 * listed objects, switch hard shadows on the listed lights, set vsync count and anisotropic
 * filtering with sliders, and quit. Start keeps the screen awake and stores a detail-level
 * preference before calling QualitySet.Init.
 */
using UnityEngine;

public class PerformanceSceneManager : MonoBehaviour {

	public GameObject[] GoEnables;
	public Light[] ManagedLight;
	private bool GUION = false;

	// Use this for initialization
	void Start () {
		// A sleep timeout of -1 keeps the screen from dimming while the scene runs.
		Screen.sleepTimeout=-1;
		PlayerPrefs.SetString("DetailLevel","Details Full");
		QualitySet.Init();
	}
	void OnGUI()
	{
		GUI.skin.label.fontSize=30;
		GUI.skin.toggle.fontSize = 30;
		GUI.skin.toggle.border = new RectOffset(8, 8, 8, 8);
		GUI.skin.toggle.normal.textColor = Color.red;
		GUI.skin.horizontalSlider.fontSize = 30;
		GUI.skin.horizontalSlider.fixedHeight = 30;
		GUI.skin.button.fontSize = 30;

		GUION = GUILayout.Toggle(GUION,"MOSTRA SETUP");
		// When the toggle is off, only the toggle itself is drawn each frame.
		if (!GUION) return;
		GUILayout.Label("ON/OFF");
		foreach(GameObject go in GoEnables)
		{
			if (GUILayout.Button((go.activeSelf ? "Disable " : "Enable ") + go.name))
				go.SetActive(!go.activeSelf);
		}


		GUILayout.Label("LIGHT");
		foreach(Light l in ManagedLight)
		{
			// Only Hard counts as on, so a light with soft shadows shows as off, and ticking it
			// sets hard shadows.
			bool st = l.shadows == LightShadows.Hard;
			bool ch = GUILayout.Toggle(st, l.gameObject.name + " shadow:" + st);
			if (st != ch)
				l.shadows = ch ? LightShadows.Hard : LightShadows.None;
		}
        int vsynch = QualitySettings.vSyncCount;
        GUILayout.Label("VSYNCH:" + vsynch);
        // The float slider value is truncated to int, so 1.9 becomes 1 and the setting changes
        // only when the knob reaches the next whole number.
        int vsnew = (int)GUILayout.HorizontalSlider((float)vsynch, 0, 2);
        if (vsnew != vsynch)
            QualitySettings.vSyncCount = vsnew;
        int anisof = (int)QualitySettings.anisotropicFiltering;
        GUILayout.Label("ANISO:" + QualitySettings.anisotropicFiltering);
        int anisofnew = (int)GUILayout.HorizontalSlider((float)anisof, 0, 2);
        if (anisof != anisofnew)
            QualitySettings.anisotropicFiltering = (AnisotropicFiltering)anisofnew;

		if (GUILayout.Button("QUIT"))
		{
			Application.Quit();
		}
	}
	// Update is called once per frame
	void Update () {
	}
	
    
}
