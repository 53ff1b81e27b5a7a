/*
 * Handles trigger contacts for the active aircraft's collider. An object named "rete" brakes the
 * aircraft's rigidbody with small reverse impulses while its speed is under 90. Objects whose
 * names contain "over_" are kept in the aircraft's AircraftOverList, and on each entry and exit
 * the ground surface reported as AircraftOver is re-chosen from that whole list by priority. Other
 * contacts are passed to the aircraft's Collisione method unless they are tagged Trajectory or
 * Radar or listed in IgnoreColliders. Surface tracking and crash reporting are skipped once the
 * aircraft state is ESPLOSO.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collisione : MonoBehaviour
{
    /// <summary>
    /// Matched as a substring of this one string, so a collider is ignored when its name appears
    /// anywhere in it; with "fence;tower", objects named "fence", "tower" or "ence" are all
    /// ignored.
    /// </summary>
    public string IgnoreColliders = string.Empty;
    private void OnTriggerStay(Collider other)
    {
        if (other.name.Equals("rete"))
        {
            // Runs every physics step while overlapping the net and applies an impulse of 1% of
            // the velocity against the motion; at 50 units/s that is 0.5, and above 90 there is no
            // braking at all.
            if (Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity.magnitude < 90)
            {
                Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().AddForce(-Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity * 0.01f, ForceMode.Impulse);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("rete")) 
        {
            if (Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity.magnitude < 90)
            {
                // The first contact with the net brakes twice as hard as the stay handler and
                // returns, so a slow net capture is never reported as a collision; at 90 or more
                // it falls through and can be treated as a crash.
                Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().AddForce(-Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity * 0.02f, ForceMode.Impulse);
                return;
            }
        }
        if ((other.tag == "Trajectory") || (other.tag == "Radar")) return;
        if (IgnoreColliders.Contains(other.name)) return;

        if (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ESPLOSO)
        {
            if (other.name.Contains("over_"))
            {
                // Keyed by instance ID so that staying on or re-touching the same surface adds no
                // duplicate, and the priority pass below runs only when a new surface is entered.
                if (!Level.ActiveLevel.ActiveAircraft.AircraftOverList.ContainsKey(other.gameObject.GetInstanceID()))
                {
                    Level.ActiveLevel.ActiveAircraft.AircraftOverList.Add(other.gameObject.GetInstanceID(), other);
                    // Cleared and rebuilt from the whole list. over_stradahangar always wins.
                    // over_runway or over_desert_runway replaces any choice except stradahangar.
                    // over_ponte or over_street is taken only if nothing is chosen yet or the
                    // choice is neither runway nor stradahangar. Visiting street then runway ends
                    // on runway; visiting runway then street also keeps runway.
                    Level.ActiveLevel.ActiveAircraft.AircraftOver = null;

                    foreach (Collider aircraft in Level.ActiveLevel.ActiveAircraft.AircraftOverList.Values)
                    {
                        // Entries whose objects were destroyed compare equal to null through
                        // Unity's operator and are skipped, but they stay in the list.
                        if (aircraft != null)
                        {
                            switch (aircraft.gameObject.name)
                            {
                                case "over_stradahangar":
                                    Level.ActiveLevel.ActiveAircraft.AircraftOver = aircraft;
                                    break;
                                case "over_runway":
                                case "over_desert_runway":
                                    if (Level.ActiveLevel.ActiveAircraft.AircraftOver == null || Level.ActiveLevel.ActiveAircraft.AircraftOver.gameObject.name != "over_stradahangar")
                                        Level.ActiveLevel.ActiveAircraft.AircraftOver = aircraft;
                                    break;
                                case "over_ponte":
                                case "over_street":
                                    if (Level.ActiveLevel.ActiveAircraft.AircraftOver == null || (Level.ActiveLevel.ActiveAircraft.AircraftOver.gameObject.name != "over_runway" && Level.ActiveLevel.ActiveAircraft.AircraftOver.gameObject.name != "over_stradahangar"))
                                        Level.ActiveLevel.ActiveAircraft.AircraftOver = aircraft;
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.Log(name + " collid with " + other.gameObject.name, this);
                // Any contact that is not a surface marker is reported by object name; what counts
                // as damage is decided by the aircraft.
                Level.ActiveLevel.ActiveAircraft.Collisione(other.gameObject.name);

                // Sets the shared collision emission colour to the terrain colour for every
                // non-surface contact, whatever was hit.
                EmitOnCollision.emissionColor = EmitOnCollision.terrainEmissionColor;
                if (other.gameObject.layer == 4)
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Creates a new scene object at pos with a very large, thin solid box (250000 × 5 × 250000).
    /// The collider is not set as a trigger.
    /// </summary>
    void BuildWaterCollider(Vector3 pos)
    {
        GameObject WaterCollider = new GameObject();
        WaterCollider.name = "WaterCollider";
        WaterCollider.transform.position = pos;
        BoxCollider boxCollider = WaterCollider.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(250000, 5, 250000);
    }
    private void OnTriggerExit(Collider other)
    {
        // Unlike entry, exits are processed only while the game state is PLAYING, so a surface
        // left in another state stays in the list.
        if ((other.tag != "Trajectory") && (other.tag != "Radar") && (Master.GameState == eGameState.PLAYING))
        {
            if (IgnoreColliders.Contains(other.name)) return;

            if (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ESPLOSO)
            {
                if (other.name.Contains("over_"))
                {
                    // Removing an ID that was never added does nothing, so exits from surfaces
                    // entered during ESPLOSO are harmless.
                    Level.ActiveLevel.ActiveAircraft.AircraftOverList.Remove(other.gameObject.GetInstanceID());
                    // Same priority pass as on entry, applied to the remaining surfaces; if the
                    // list is empty, AircraftOver stays null.
                    Level.ActiveLevel.ActiveAircraft.AircraftOver = null;

                    foreach (Collider aircraft in Level.ActiveLevel.ActiveAircraft.AircraftOverList.Values)
                    {
                        if (aircraft != null)
                        {
                            switch (aircraft.gameObject.name)
                            {
                                case "over_stradahangar":
                                    Level.ActiveLevel.ActiveAircraft.AircraftOver = aircraft;
                                    break;
                                case "over_runway":
                                case "over_desert_runway":
                                    if (Level.ActiveLevel.ActiveAircraft.AircraftOver == null || Level.ActiveLevel.ActiveAircraft.AircraftOver.gameObject.name != "over_stradahangar")
                                        Level.ActiveLevel.ActiveAircraft.AircraftOver = aircraft;
                                    break;
                                case "over_ponte":
                                case "over_street":
                                    if (Level.ActiveLevel.ActiveAircraft.AircraftOver == null || (Level.ActiveLevel.ActiveAircraft.AircraftOver.gameObject.name != "over_runway" && Level.ActiveLevel.ActiveAircraft.AircraftOver.gameObject.name != "over_stradahangar"))
                                        Level.ActiveLevel.ActiveAircraft.AircraftOver = aircraft;
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
    static Dictionary<string, int> dcMessagesOnScreen;
    static Dictionary<string, int> dcMessagesLife;
}
