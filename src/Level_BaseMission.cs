/*
 * Ties a level to the MissionSummary in Master.currentPlayBox and records the outcome. A win calls
 * SaveSuccess and a game over calls SaveTry, each before the base summary is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level_BaseMission : Level_Replay
{
    float startTime;
    protected MissionSummary mission;

    protected override void Awake()
    {
        this.mission = Master.currentPlayBox.mission;
        
        base.Awake();
    }

    public override void InitMission()
    {
        startTime = Time.time;

        base.InitMission();
    }

    public override void ShowWinSummary()
    {
        mission.SaveSuccess();

        base.ShowWinSummary();
    }

    public override void ShowGameOverSummary()
    {
        // A failed run still marks the mission as tried.
        mission.SaveTry();

        base.ShowGameOverSummary();
    }

    System.Collections.IEnumerator saveStat(bool success)
    {
        yield return null;
    }
}
