/*
 * Boots a gameplay scene. Awake makes sure Master.currentPlayBox exists, building one from the
 * inspector's test cases when none was set. It then seeds the random generator, sets the intro
 * state and instantiates the level prefab named by that play box. The component also exposes
 * itself as the static instance, used to look up single controls and to show the left and right
 * panel switches.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion

public class Manager : MonoBehaviour {
    public GameObject AirplaneControls;
    public GUIMessage GUIMessage;
    public GUI_Challenger guiChallenger;

    [Header("Test Mission"), Space(30)]
    public int testCaseIndex;
    public TestCase[] testCases;


    [HideInInspector]
    public static Manager instance;

    private void Awake() {
        if (Master.currentPlayBox == null) {
            // Inspector fallback, used only when no play box was set beforehand; testCaseIndex
            // must be a valid index into testCases.
            var testCas = testCases[testCaseIndex];
            switch (testCas.testType) {
                case PlayBox.PlayBoxType.Challenge:
                    // Challenge indices are passed 0-based (the 1-based fields minus 1), while
                    // GetMission receives them unchanged.
                    Master.currentPlayBox = PlayBox.GetChallenger(testCas.testScenario - 1,
                                                                  testCas.testMissionOrChallenge - 1);
                    break;

                case PlayBox.PlayBoxType.FastLand:
                    Master.currentPlayBox = PlayBox.GetFastLand(testCas.testFailureRange);
                    break;

                case PlayBox.PlayBoxType.FlightSimulator:
                    Master.currentPlayBox = PlayBox.GetFlightSimulator(testCas.testFlightSimulatorType,
                                                                       Random.Range(0, 100) > 50);
                    break;

                case PlayBox.PlayBoxType.Mission:
                    Master.currentPlayBox = PlayBox.GetMission(testCas.testScenario,
                                                               testCas.testMissionOrChallenge);
                    break;
            }
        }

        instance = this;
        // The cast keeps only the low bits of the tick count, which still gives a seed that
        // differs between runs.
        Random.seed = (int) DateTime.Now.Ticks;
        Master.GameState = eGameState.INTRO;
        var levelgo =
            (GameObject)
            Instantiate(Resources.Load(string.Format("Levels/{0}", Master.currentPlayBox.SelectedLevelName)));
        levelgo.SetActive(true);
    }


    public void showPanelSelector(bool left, bool right) {
        AirplaneControls.transform.FindChild("SwitchR").gameObject.SetActive(right);
        AirplaneControls.transform.FindChild("SwitchL").gameObject.SetActive(left);
    }


    public SingleControlManager getControl(string name) {
        try {
            // A missing name is logged and returns null, so callers must handle null.
            return Level.ActiveLevel.SingleControls[name];
        }
        catch (KeyNotFoundException) {
            Debug.LogError(name + " non trovato nel dizionario controlli.");
            return null;
        }
    }


    [Serializable]
    public class TestCase {
        public string name;
        public PlayBox.PlayBoxType testType;
        public FlightSimulator.FlightSimulatorType testFlightSimulatorType;
        [Range(0f, 5f)]
        public int testFailureRange;
        public int testScenario = 1;
        public int testMissionOrChallenge = 1;
    }
}
