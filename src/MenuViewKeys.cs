/*
 * Builds a list of key-binding rows on the first InitView only: one clone of keyReference per
 * keyCodes entry, placed under grid, labelled with a localized name or the matching keyNames
 * fallback. The rows are chained for up/down keyboard navigation in a loop that passes through
 * backButton. Each row's InputKeyText receives the preference code it edits and its KeyCode label.
 * Home returns to the Settings view, and Reset reloads key bindings and has every row in the grid
 * refresh.
 */
using UnityEngine;



public class MenuViewKeys : MenuView {

    public UIGrid grid;
    public GameObject keyReference;
    public UIButtonKeysE backButton;
    public UIButtonKeysE resetButton;

    /// <summary>
    /// Set once the rows exist; without it every InitView would add a second full set of rows to
    /// the grid.
    /// </summary>
    private bool initList = false;

    /// <summary>
    /// Parallel to keyNames: entry b here and entry b there describe the same binding, so both
    /// arrays must keep the same order and length.
    /// </summary>
    private string[] keyCodes = new string[]{
    //Engine
    "KeyThrottleUp",  
    "KeyThrottleDown",  
    "KeyThrottleUp2",  
    "KeyThrottleDown2",  
    "KeyThrottleUp3",  
    "KeyThrottleDown3",
    "KeyThrottleUp4",  
    "KeyThrottleDown4",  
    "KeyFlapsUp",
    "KeyFlapsDown",
    "KeyGear",
    "KeyGearFront",
    "KeyGearBack",
    "KeyGearLeft",
    "KeyGearRight",
    "KeyBrake",
    "KeyRudderLeft",
    "KeyRudderRight",
    "KeyEngineSwitch1",
    "KeyEngineSwitch2",
    "KeyEngineSwitch3",
    "KeyEngineSwitch4",
    "KeyEngineStart1",
    "KeyEngineStart2",
    "KeyEngineStart3",
    "KeyEngineStart4",
    "KeyEngineFire1",
    "KeyEngineFire2",
    "KeyEngineFire3",
    "KeyEngineFire4",
    "KeyFuelMoveL",
    "KeyFuelMoveR",
    "KeyFuelJetL",
    "KeyFuelJetR",
    "KeyAPU",
    "KeyASM",
    "KeyOptionA",
    "KeyOptionB",
    "KeyILSRunway",

    //Autopilot
    "KeyAutoSPDUp",
    "KeyAutoSPDDown",
    "KeyAutoSPDOn",

    "KeyAutoHDGUp",
    "KeyAutoHDGDown",
    "KeyAutoHDGOn",

    "KeyAutoALTUp",
    "KeyAutoALTDown",
    "KeyAutoALTOn",

    "KeyAutoVSUp",
    "KeyAutoVSDown",
    "KeyAutoVSOn",

    "KeyAutoSelector",

	"KeyAutoTime"
    };
    /// <summary>
    /// Display names used only when Localization has no text for the matching code in keyCodes.
    /// </summary>
    private string[] keyNames = new string[]{
    "THROTTLE UP",  
    "THROTTLE DOWN",
    "THROTTLE UP ENG.2",  
    "THROTTLE DOWN ENG.2",
    "THROTTLE UP ENG.3",  
    "THROTTLE DOWN ENG.3",
    "THROTTLE UP ENG.4",  
    "THROTTLE DOWN ENG.4",
    "FLAPS UP",
    "FLAPS DOWN",
    "LAND. GEAR",
    "LAND. GEAR LOCK FRONT",
    "LAND. GEAR LOCK BACK",
    "LAND. GEAR LOCK LEFT",
    "LAND. GEAR LOCK RIGHT",
    "BRAKE",
    "RUDDER LEFT",
    "RUDDER RIGHT",
    "ENGINE 1 SWITCH",
    "ENGINE 2 SWITCH",
    "ENGINE 3 SWITCH",
    "ENGINE 4 SWITCH",
    "ENGINE 1 START",
    "ENGINE 2 START",
    "ENGINE 3 START",
    "ENGINE 4 START",
    "ENGINE 1 FIRE",
    "ENGINE 2 FIRE",
    "ENGINE 3 FIRE",
    "ENGINE 4 FIRE",
    "FUEL MOVE LEFT",
    "FUEL MOVE RIGHT",
    "FUEL JETTISON LEFT",
    "FUEL JETTISON RIGHT",
    "APU",
    "ASM",
    "AIRCRAFT OPTION A",
    "AIRCRAFT OPTION B",
    "ILS RUNWAY SWITCH",

    //Autopilot
    "AUTOPILOT SPD UP",
    "AUTOPILOT SPD DOWN",
    "AUTOPILOT SPD ON/OFF",

    "AUTOPILOT HDG UP",
    "AUTOPILOT HDG DOWN",
    "AUTOPILOT HDG ON/OFF",

    "AUTOPILOT ALT UP",
    "AUTOPILOT ALT DOWN",
    "AUTOPILOT ALT ON/OFF",

    "AUTOPILOT V/S UP",
    "AUTOPILOT V/S DOWN",
    "AUTOPILOT V/S ON/OFF",

    "NAV TARGET SELECTOR",

    "TIME ACCELERATION"
    };

    public override void InitView()
    {       
        if (!initList)
        {
            initKeyList();
        }
        base.InitView();
    }


    void initKeyList()
    {
        // Starting from backButton makes the first row link up to the back button, and tells the
        // loop when it is handling the first row.
        UIButtonKeysE lastItem = backButton;
        for (int b = 0; b < keyCodes.Length; b++)
        {
            GameObject o = NGUITools.AddChild(grid.gameObject ,keyReference);

            // The first created row takes initial focus unless something set it earlier.
            if ( FirstControlFocus == null)
                FirstControlFocus = o;

            InputKeyText key = o.GetComponent<InputKeyText>();
            key.KeyPrefCode = keyCodes[b];
            key.LblKey = o.transform.Find("KeyCode").GetComponent<UILabel>();

            string simple = Localization.Get(keyCodes[b]);
            // A result equal to the code itself is treated as a missing translation, so the
            // fallback name at the same index is used.
            if (simple.Equals(keyCodes[b])) simple = keyNames[b];
            o.transform.Find("KeyName").GetComponent<UILabel>().text = simple;


            UIButtonKeysE thisItem = o.transform.Find("KeyName").GetComponent<UIButtonKeysE>();
            // Only for the first row: both the back button's right neighbour and the reset
            // button's left neighbour point to it.
            if (lastItem == backButton)
            {
                backButton.selectOnRight = thisItem;
                resetButton.selectOnLeft = thisItem;
            }

            lastItem.selectOnDown = thisItem;
            thisItem.selectOnUp = lastItem;
            lastItem = thisItem;
            o.SetActive(true);
        }
        // Closes the loop, so with rows A and B the chain runs back, A, B, back again, in both
        // directions.
        lastItem.selectOnDown = backButton;
        backButton.selectOnUp = lastItem;

        // Laid out once all rows are added and active.
        grid.Reposition();
        initList = true;
    }

    public void Home()
    {
        MenuMaster.instance.LoadView("Settings");
    }

    public void Reset()
    {
        // Reloads key settings with the flag set, then each row in the grid refreshes its display
        // through Reload.
        InputKeys.Load(true);

        foreach(InputKeyText o  in grid.GetComponentsInChildren<InputKeyText>())
            o.Reload();
    }
}
