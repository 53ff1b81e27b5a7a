/*
 * Replaces the jitter with a chase view. The base start height and depth become an offset above
 * the active aircraft and along its forward direction, and the mount looks at the aircraft each
 * frame.
 */
using UnityEngine;

public class AircraftCameraRoll : AircraftCamera
{
    float h;

    float b;

    public float angleFactor = 80f;

    public override void Init()
    {
        base.Init();
        this.h = this.startPosition.y;
        this.b = this.startPosition.z;
    }

    public override void Update()
    {
        if (base.transform.childCount == 0)
        {
            return;
        }
        base.transform.position = Level.ActiveLevel.ActiveAircraft.transform.position + Vector3.up * this.h + Level.ActiveLevel.ActiveAircraft.transform.forward * this.b;
        base.transform.LookAt(Level.ActiveLevel.ActiveAircraft.transform);
    }
}
