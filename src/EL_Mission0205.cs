/*
 * Runs a takeoff mission with tanks at 0.25 and panel 0 showing. After the takeoff step, a volcano
 * effect is attached to the aircraft. After a wait, every engine is broken and then set on fire,
 * and the engine-fire step, the landing stop and the finish follow. LateUpdate has only the shared
 * early returns, so there is no phase shortcut and the steps run in list order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EL_Mission0205 : Level_BaseSummaryMission
{
    LevelStep stopStep;

    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH,
    }

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState(false, true);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        startPanel = 0;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_welcome1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_welcome2")));

        mainevent.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_25_takeoff"), 2000f, 914.4f));

        mainevent.Add(new LevelStep_Do(() =>
        {
            // Resources.Load reads the path from a Resources folder, and Instantiate makes a scene
            // copy, which is cast to GameObject.
            GameObject vulcano = (GameObject)Instantiate(Resources.Load("Scene/VulcanoEffect"));
            // Setting transform.parent keeps the world position, so the local position and angles
            // are zeroed next to place the effect at the aircraft's origin.
            vulcano.transform.parent = ActiveAircraft.transform;
            vulcano.transform.localEulerAngles = vulcano.transform.localPosition = Vector3.zero;
        }));

        mainevent.Add(new LevelStep_Wait(2f));

        mainevent.Add(new LevelStep_Do(() =>
        {
            // Covers every entry in the engine array, whatever its length.
            for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
            {
                ActiveAircraft.goEngineManager.engines[i].BrokeEngine();
            }
        }));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_smoke")));

        // Fire comes after the break step and the smoke message, so the engines are already broken
        // when they catch fire.
        mainevent.Add(new LevelStep_Do(() =>
        {
            for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
            {
                ActiveAircraft.goEngineManager.engines[i].FireEngine();
            }
        }));

        mainevent.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_25_enginefire"), -1));

        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_25_stop"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_25_finish1")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_finish2")));

        Steps.AddRange(mainevent);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);
    }

    void LateUpdate()
    {
        if (CurrentStep == null)
            return;

        if (Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (isStallInProgress())
            return;


    }
}
