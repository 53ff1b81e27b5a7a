/*
 * Each frame, points a WindZone along the active aircraft's horizontal wind. Periodically it
 * copies the level wind force into the zone, with turbulence at half that force, so 4 gives 2.
 */
using UnityEngine;

public class AircraftWind : UpdateEveryBase
{
    WindZone wind;
    void Awake()
    {
        wind = GetComponent<WindZone>();
    }
    void Update()
    {
        transform.LookAt(transform.position + new Vector3(-Level.ActiveLevel.ActiveAircraft.wind.x, 0f, Level.ActiveLevel.ActiveAircraft.wind.z) * 10);
    }
    protected override void UpdateEvery()
    {
        wind.windMain = Level.ActiveLevel.WindForce;
        wind.windTurbulence = Level.ActiveLevel.WindForce / 2;
        base.UpdateEvery();
    }
}
