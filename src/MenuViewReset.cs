/*
 * Confirmation screen: Reset clears saved preferences through Master.ResetPrefs, and both actions
 * return to Settings.
 */
using UnityEngine;

public class MenuViewReset : MenuView {

    //Back
    public void Back() {
        MenuMaster.instance.LoadView("Settings");
    }

    public void Reset() {
        Master.ResetPrefs();
        MenuMaster.instance.LoadView("Settings");
    }
}
