/*
 * Fades a fuel-dump trail and its sound in and out. While dumping, callers call Defuel each frame.
 * Each call enables the component and keeps defuel true for 0.25 s. LateUpdate moves currentPos
 * toward 1 at 0.5 per second, which gives a 2 s fade-in, and uses it for both audio volume and
 * trail end width. Once the calls stop, it ramps back to 0, stops the sound and disables itself.
 * During replay LateUpdate does nothing, and DefuelReplay drives the same ramp at 1 per second.
 */
using UnityEngine;

public class DefuelEffect : MonoBehaviour
{
    public enum DefuelEffectState
    {
        Off,
        Moving,
        On
    }

    public DefuelEffectState state;
    float currentPos;

    public bool defuel;


    TrailRenderer trail;
    // Use this for initialization
    void Awake()
    {
        trail = GetComponent<TrailRenderer>();
        // currentPos still holds its default 0 here, so the trail starts with zero end width.
        trail.endWidth = currentPos * TrailMaxSize;
        trail.enabled = false;
        state = DefuelEffectState.Off;
        currentPos = 0;
        GetComponent<AudioSource>().volume = 0;
        defuel = false;
        // Stays disabled, with no LateUpdate cost, until Defuel turns it on.
        enabled = false;
    }

    public float TrailMaxSize = 7f;
    const float speedDefuel = 0.5f;
    /// <summary>
    /// Starts in the past so that a flag left on without a Defuel call is cleared on the first
    /// LateUpdate.
    /// </summary>
    float ExipiryDefuelNotification=-99f;
    private void LateUpdate()
    {
        if (Master.Replay) return;
        if (defuel)
        {
            if (state == DefuelEffectState.Off)
            {
                trail.enabled = true;
                currentPos = 0;
                GetComponent<AudioSource>().volume = 0;
                GetComponent<AudioSource>().Play();
                state = DefuelEffectState.Moving;
            }
            currentPos = Mathf.Clamp01(currentPos + Time.deltaTime * speedDefuel);
            GetComponent<AudioSource>().volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;
            // Clamp01 returns exactly 1 at the top, so this exact comparison does fire.
            if (currentPos == 1)
            {
                state = DefuelEffectState.On;
            }
        }
        else
        {
            currentPos = Mathf.Clamp01(currentPos - Time.deltaTime * speedDefuel);
            GetComponent<AudioSource>().volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;
            if (currentPos == 0)
            {
                state = DefuelEffectState.Off;
                GetComponent<AudioSource>().volume = 0;
                trail.endWidth = 0;
                GetComponent<AudioSource>().Stop();
                // Disabling here ends the per-frame work until the next Defuel call.
                enabled = false;
            }
        }
        // Checked after the ramp, so a frame that received a Defuel call still ramps up before the
        // flag can lapse.
        if (Time.time > ExipiryDefuelNotification) defuel = false;
    }

    public float Defuel()
    {
        defuel = true;
        enabled = true;
        ExipiryDefuelNotification = Time.time + 0.25f;
        // Returns the current intensity, which is 0 on the first call, so callers can scale the
        // fuel dumped as the effect builds up.
        return currentPos;
    }

    public void DefuelReplay(bool defuel)
    {
        if (defuel && GetComponent<AudioSource>().isPlaying == false)
        {
            GetComponent<AudioSource>().Play();
        }
        if (defuel == false && GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }

        if ((defuel) && (currentPos < 1))
        {
            // Replay ramps at 1 per second, a 1 s fade, twice the live rate.
            currentPos = Mathf.Clamp01(currentPos + Time.deltaTime);
            GetComponent<AudioSource>().volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;
        }
        if ((defuel == false) && (currentPos > 0))
        {
            currentPos = Mathf.Clamp01(currentPos - Time.deltaTime);
            GetComponent<AudioSource>().volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;
        }
    }
}
