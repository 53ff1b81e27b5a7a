/*
 * Counts down a time limit and shows it as mm:ss on a label. On each UpdateEvery tick, while the
 * level's timer is enabled, formatTime works out the remaining seconds. Below zero it calls
 * MissionTimeOut and disables this component. Below ten seconds, each label change plays a sound
 * and turns the label red.
 */
using System;
using UnityEngine;

public class MissionTimer : UpdateEveryBase
{
    float startTime;
    public UILabel timeLabel;

    public float missionTime = 4;

    void Start()
    {
        startTime = Time.time;
    }

    protected override void UpdateEvery()
    {
        base.UpdateEvery();

        if (Level.ActiveLevel.timerEnabled) formatTime();
    }

    public int getResidualTime()
    {
        // Two extra seconds are added to the elapsed time, and the cast truncates toward zero. For
        // example, missionTime 4 at 1.5 s elapsed gives (int)0.5 = 0.
        return (int)(missionTime - (Time.time - startTime + 2));
    }

    protected virtual void formatTime()
    {
        int totalSeconds = getResidualTime();
        if (totalSeconds < 0)
        {
            totalSeconds = 0;
            Level.ActiveLevel.MissionTimeOut();
            this.enabled = false;
        }

        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;

        string label = String.Format("{0:00}:{1:00}", minutes, seconds);
        // Comparing with the current text limits the sound and colour change to once per displayed
        // second.
        if (!label.Equals(timeLabel.text))
        {
            timeLabel.text = label;

            if (totalSeconds < 10)
            {    
                timeLabel.GetComponent<AudioSource>().Play();
                timeLabel.color = Color.red;
            }
        }
    }
}
