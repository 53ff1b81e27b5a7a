// The challenge prefabs of the level scene, with blank art: what Level_StandardChallenger adds to
// the world at the challenge's airport (RW_AdditionalLevelObject, placed in the frame of the ILS on
// the threshold, whose +z runs along the runway, the approach behind it), one for each subType the
// catalogue names. The flight volumes are triggers tagged "Trajectory", which the aircraft's
// Collisione does not take for a crash; the nose trigger entering them scores.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Where Level_StandardChallenger puts the path prefabs, in the ILS frame.</summary>
    static readonly Vector3 PathOrigin = new Vector3(0f, 10f, 0f);
    static readonly Quaternion PathRotation = Quaternion.Euler(355f, 180f, 0f);

    static void RegisterChallengePrefabs()
    {
        Resources.Register("Scene/TargetCylinder", Prefab("TargetCylinder", typeof(MeshRenderer)));

        // A hedge across the runway, 4.4 m high, its centre where the level puts it.
        GameObject hedge = Prefab("HedgeHopping0");
        Box(Part(hedge, "Hedge", typeof(MeshRenderer)), new Vector3(200f, 4.4f, 2f), false);
        Resources.Register("HedgeHopping/HedgeHopping0", hedge);

        // Hoops every 500 m (as PathRecorder lays them) on the 3° glide path to the threshold, from
        // 7.5 km out, each linked to the next one flown.
        for (int sub = 0; sub <= 4; sub++)
        {
            GameObject path = Prefab(sub < 4 ? "FlyPath" + sub : "FlyPathLandingCompetition");
            FlyPathCollider next = null;
            for (int i = 1; i <= 15; i++)
            {
                FlyPathCollider hoop = Gate(path, 15 - i, new Vector3(0f, 500f * i * Mathf.Tan(RW_ReferencePoint.GlidePath * Mathf.Deg2Rad), -500f * i)).AddComponent<FlyPathCollider>();
                hoop.next = next;
                next = hoop;
            }
            Resources.Register("Scene/" + path.name, path);
        }

        // Ten gates a kilometre apart on the line the slalom starts on (1 km left of the threshold,
        // 52 m up, heading out parallel to the approach), every other one 100 m aside; counted from 1.
        for (int sub = 0; sub <= 1; sub++)
        {
            GameObject path = Prefab("Slalom" + sub);
            for (int i = 1; i <= 10; i++)
            {
                GameObject gate = Gate(path, i - 1, new Vector3(i % 2 == 0 ? -1100f : -1000f, 52f, -1000f * i));
                gate.AddComponent<AudioSource>();
                SlalomPathCollider slalom = gate.AddComponent<SlalomPathCollider>();
                slalom.index = i;
                slalom.total = 10;
                slalom.passMaterial = new Material(Shader.Find("Diffuse"));
            }
            Resources.Register("Scene/" + path.name, path);
        }

        // The stop zone astride the far end of the runway (the other ILS): 300 m along the runway,
        // 60 m across, from the ground up (the level sets its centre 5.7 m up and turns it 90°).
        for (int sub = 0; sub <= 3; sub++)
        {
            GameObject zone = Prefab("StopHere" + sub, typeof(MeshRenderer));
            Box(zone, new Vector3(300f, 11.4f, 60f), true);
            StopZoneDetector detector = zone.AddComponent<StopZoneDetector>();
            detector.renderes = zone.GetComponentsInChildren<Renderer>(true);
            Resources.Register("Scene/" + zone.name, zone);
        }
    }

    /// <summary>
    /// A hoop or gate of a path, as PathRecorder lays them: "NN"/Lod1/3dRect, the trigger, 40 m
    /// square and 10 m deep across the runway axis, at a point of the ILS frame.
    /// </summary>
    static GameObject Gate(GameObject path, int number, Vector3 ilsPoint)
    {
        GameObject root = Part(path, string.Format("{0:00}", number));
        root.transform.localPosition = Quaternion.Inverse(PathRotation) * (ilsPoint - PathOrigin);
        root.transform.localRotation = Quaternion.Inverse(PathRotation);
        GameObject rect = Part(Part(root, "Lod1"), "3dRect", typeof(MeshRenderer));
        Box(rect, new Vector3(40f, 40f, 10f), true);
        return rect;
    }

    /// <summary>A part of a prefab, made under it so that nothing on it wakes until a copy is made.</summary>
    static GameObject Part(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static void Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        if (trigger)
            go.tag = "Trajectory";
    }
}
