/*
 * Shows the world texture from RW_WorldManager on the pause map. Back returns to the Pause view,
 * and Resume restarts the mission around an input recalibration.
 */
using UnityEngine;

public class MenuViewMap : MenuView {

    public UITexture texture;
    

	public override void InitView () {
		base.InitView();
        texture.material.mainTexture = RW_WorldManager.instance.World;
        texture.mainTexture = RW_WorldManager.instance.World;
        
        
	}
	
	public void Back () {
		MenuMaster.instance.LoadView("Pause");
	}
	
	public void Resume () {
        // Calibration is set before the mission restarts, and the resumed state is set only after
        // it.
        InputManager.ActiveInputManager.SetCalibration();
		Level.ActiveLevel.StartMission();
        InputManager.ActiveInputManager.SetResumed();
		
	}
}
