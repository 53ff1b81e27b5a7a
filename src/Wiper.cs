/*
 * Sweeps the wiper once per rain check: angle runs from 0 to π at 2.5 rad/s, which takes about
 * 1.26 s. The rotation is sin(angle)·60·orientation degrees about local up. UpdateEvery, repeated
 * every updateEvery seconds, starts a sweep when it is idle and raining.
 */
using UnityEngine;

public class Wiper : UpdateEveryBase
{
    float angle;
    public int orientation = -1;

    void Start()
    {

    }

    protected override void OnEnable() {
        InvokeRepeating("UpdateEvery", 0f, updateEvery);
    }


    override protected void UpdateEvery() {
        base.UpdateEvery();

        if (angle == 0 && RW_WeatherSet.instance.isRaining()) {
            // A tiny nonzero value marks the sweep as active without any visible rotation.
            angle = 0.0001f;
        }
    }


    void Update()
    {
        if (angle > 0)
        {
            angle += Time.deltaTime * 2.5f;
            if (angle > Mathf.PI)
            {
                // At the end of a sweep, the next sweep starts at once if it is still raining.
                angle = 0;
                if (RW_WeatherSet.instance.isRaining())
                {
                    angle = 0.0001f;
                }
            }
            // At angle π/2 this gives 60·orientation degrees, so -60 with the default orientation.
            float rot = Mathf.Sin(angle) * 60 * orientation;
            transform.localEulerAngles = Vector3.up * rot;
        }
    }
}
