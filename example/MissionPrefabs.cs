// The campaign missions' prefabs of the level scene, with blank art: the objects that the missions
// add to the world at their airport (RW_AdditionalLevelObject, placed in the frame of an ILS, whose
// +z runs along the runway), mission 0205's volcanic ash and mission 0603's landing traffic.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterMissionPrefabs()
    {
        // Mission 0204's wreck, lying 1.5 m high on the runway (the mission puts its centre 0.75 m
        // up): an obstacle, which the aircraft's Collisione takes for a crash.
        GameObject crash = Prefab("Crash");
        BoxCollider wreck = Part(crash, "Wreck").AddComponent<BoxCollider>();
        wreck.size = new Vector3(30f, 1.5f, 40f);
        Resources.Register("Scene/Crash", crash);

        // Mission 0205's volcanic ash (a blank particle system), which the mission hangs on the
        // aircraft after its take-off.
        Resources.Register("Scene/VulcanoEffect", Prefab("VulcanoEffect", typeof(ParticleSystem)));

        // Mission 0600's loading zone, which LevelStep_ReachZone knows by its zoneTag, from the
        // ground to 14 m up (the mission puts its centre 7 m up), and the building beyond it.
        GameObject zone = Prefab("ZonaA", typeof(MeshRenderer));
        Box(zone, new Vector3(50f, 14f, 50f), true);
        StopZoneDetector detector = zone.AddComponent<StopZoneDetector>();
        detector.zoneTag = "ZonaA";
        detector.renderes = zone.GetComponentsInChildren<Renderer>(true);
        Resources.Register("Elements/Buildings/ZonaA", zone);
        Resources.Register("Elements/Buildings/OM-0004", Prefab("OM-0004"));

        // Mission 0602's net across the runway end, 60 m wide and 25 m high once the mission turns
        // it upright (270° on x: its z goes up): the trigger "rete" that Collisione brakes in.
        GameObject net = Prefab("Rete");
        BoxCollider rete = Part(net, "rete").AddComponent<BoxCollider>();
        rete.size = new Vector3(60f, 2f, 25f);
        rete.isTrigger = true;
        Resources.Register("Elements/Buildings/Rete", net);

        // Mission 0603's landing traffic, in the frame of the mission reference (on the threshold,
        // looking out along the approach), in along the approach as the player, who starts 9 km out
        // on the 3° glide path (471 m up) at 160 m/s and slows to 90 m/s by 10 s. Posizione (times
        // 5 km) takes it from 9.5 km out to 400 m down the runway in its TimeToLand, 60 s, at 165 m/s:
        // over the player, 7.8 km out, at 10.5 s, amid the mission's look-up (8 to 13 s). Discesa
        // (times 1 km) brings it from 900 m, 720 m there (some 260 m over the player), flattening
        // onto the runway at 60 s, where it falls, 10 s before the crash messages (70 s); its hull
        // meets the ground and the aircraft, with smoke and sound, and debris from "emitter".
        GameObject traffic = Prefab("a340Landing", typeof(Rigidbody), typeof(ParticleSystem), typeof(AudioSource), typeof(BoxCollider));
        traffic.GetComponent<BoxCollider>().size = new Vector3(40f, 5f, 60f);
        Part(traffic, "emitter", typeof(ParticleSystem));
        AircraftSimulate simulate = traffic.AddComponent<AircraftSimulate>();
        simulate.TimeToLand = 60f;
        simulate.Discesa = new AnimationCurve(new Keyframe(0f, 0.9f, -0.9f, -0.9f), new Keyframe(1f, 0f, 0f, 0f));
        simulate.Posizione = new AnimationCurve(new Keyframe(0f, -1.9f, 1.98f, 1.98f), new Keyframe(1f, 0.08f, 1.98f, 1.98f));
        Resources.Register("Elements/Buildings/a340Landing", traffic);
    }
}
