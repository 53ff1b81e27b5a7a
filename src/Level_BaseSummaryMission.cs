/*
 * Sets up a mission level from the current MissionSummary and an aircraftState that the subclass
 * supplies. Awake selects the aircraft, copies start power, speed, gear and tank levels, and sets
 * up the airport before the base Awake runs, so subclasses must assign aircraftState first.
 * StartMission then sets engine switches, states and efficiencies, builds the navigation
 * reference, places the aircraft, sets the wind and installs the damage status, all before the
 * base start.
 */
using UnityEngine;

public class Level_BaseSummaryMission : Level_BaseMission
{
    RW_Airport airport;

    protected ChallengerAircraftState aircraftState;

    protected Transform ils;
    protected int startPanel;
    protected bool showFlyPath;

    protected override void InstantiateControls()
    {
        base.InstantiateControls();
        // Runs after the base controls exist, so the panel chosen by the subclass through
        // startPanel becomes current.
        this.CurrentPanelIndex = startPanel;
    }

    protected override void Awake()
    {
        this.mission = Master.currentPlayBox.mission;
        PreMissionSummaryAwake();
        
        base.Awake();
    }

    public override void StartMission()
    {
        // Runs before base.StartMission and needs ActiveAircraft's engines to exist.
        PostMissionSummaryAwake();

        base.StartMission();
    }

    private void PreMissionSummaryAwake()
    {
        // necessario cambia aereo per settare dx quindi va settato prima!
        Master.Aircraft = mission.aircraft;

        this.StartPotenza = aircraftState.startPotenza;
        this.StartSpeed = aircraftState.startSpeed;
        this.StartCarrello = aircraftState.startGearState;
        this.rightFuelStartQuantity = aircraftState.startTankRight;
        this.leftFuelStartQuantity = aircraftState.startTankLeft;

        airport = this.SetupForAirport(mission.airport.Name, mission.scenario.airportIdent);
    }

    private void PostMissionSummaryAwake()
    {
        // StartEngineStates and EngineEfficencies need at least as many entries as the aircraft
        // has engines. Each engine is damaged by 1 minus its efficiency, so an efficiency of 0.8
        // gives BrokeEngine(0.2).
        for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
        {
            InputManager.ActiveInputManager.setEngineSwitch(i, aircraftState.StartEngineStates[i] == Engine.EngineState.Started);
            this.ActiveAircraft.goEngineManager[i].state = aircraftState.StartEngineStates[i];
            this.ActiveAircraft.goEngineManager[i].BrokeEngine(1 - aircraftState.EngineEfficencies[i]);
        }

        ils = RW_ReferencePoint.CreateLinkedToILS(mission.scenario.airportIdent, mission.scenario.reverse, "MissionReference");

        // ils is replaced by the navigation manager's result. setChallengerPosition and the wind
        // heading below use this value.
        ils = InstantiateNavigationManager(airport, mission.scenario.reverse, showFlyPath);

        setChallengerPosition(this.ils, mission.scenario);

        // The wind direction is offset by 180 plus the yaw of ils. For example, a wind direction
        // of 90 with ils yaw 30 gives 300.
        UpdateWindSetting(Master.currentPlayBox.weather.Wind, 180 + mission.weatherCondition.WindDirection + ils.eulerAngles.y);

        // Assigned last. Later steps that set flags on the damage manager, such as the ice
        // condition, act on whatever object this assigns.
        Level.ActiveLevel.ActiveAircraft.damageManager = aircraftState.damageStatus;
    }
}
