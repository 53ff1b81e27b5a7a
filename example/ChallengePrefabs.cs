// The challenge prefabs of the level scene, with blank art: what Level_StandardChallenger adds to
// the world at the challenge's airport (RW_AdditionalLevelObject, placed in the frame of the ILS on
// the threshold, whose +z runs along the runway, the approach behind it), one for each subType the
// catalogue names. The flight volumes are triggers tagged "Trajectory", which the aircraft's
// Collisione does not take for a crash; the nose trigger entering them scores.
using System;
using System.Collections.Generic;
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

        // The fly paths from the start of their subType (angle about the ILS, heading, height over
        // the glide path, as ChallengerBase sets them), as many hoops as the catalogue's highest gold
        // of the subType needs at 966 points a hoop flown through its middle: 16,000, 23,000 and
        // 30,000 points; the landing competition's 15 leave the rest of its 18,000 to the landing.
        FlyPath("FlyPath0", 17, 15f, 45f, 0f);
        FlyPath("FlyPath1", 24, 15f, 130f, 0f);
        FlyPath("FlyPath2", 32, 38f, 200f, 5000f);
        FlyPath("FlyPath3", 17, 15f, 45f, 0f);
        FlyPath("FlyPathLandingCompetition", 15, 38f, 200f, 5000f);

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
    /// Hoops evenly along the flight from a start 8 km out along the glide path, turned about the
    /// ILS by angle, with heading and height over it: 500 m straight on, then turning, tighter over
    /// 500 m to a 1.5 km radius, toward the runway axis 1 km ahead; descending ever steeper over
    /// the first 2 km, to 0.6 m a metre, and easing onto the 3° glide path (its descent and 1% of
    /// the height over it every 10 m), on it by the last hoop, 500 m out. Each hoop faces the
    /// flight and is linked to the next.
    /// </summary>
    static void FlyPath(string name, int hoops, float angle, float heading, float height)
    {
        float glide = RW_ReferencePoint.GlidePath * Mathf.Deg2Rad;
        Vector3 p = Quaternion.Euler(0f, angle, 0f) * new Vector3(0f, 8000f * Mathf.Sin(glide), -8000f * Mathf.Cos(glide)) + Vector3.up * height;
        List<Vector3> track = new List<Vector3> { p };
        for (float s = 0f; p.z < -500f; s += 10f)
        {
            float turn = Mathf.Clamp01(s / 500f - 1f) * 10f / 1500f * Mathf.Rad2Deg;
            heading += Mathf.Clamp(Mathf.DeltaAngle(heading, Mathf.Atan2(-p.x, 1000f) * Mathf.Rad2Deg), -turn, turn);
            p += Quaternion.Euler(0f, heading, 0f) * new Vector3(0f, 0f, 10f);
            float over = p.y + p.z * Mathf.Tan(glide);
            p.y -= Mathf.Clamp(Mathf.Min(0.003f * s, 0.01f * over + 10f * Mathf.Tan(glide)), 0f, 6f);
            track.Add(p);
        }
        GameObject path = Prefab(name);
        FlyPathCollider last = null;
        for (int i = 0; i < hoops; i++)
        {
            int k = (i + 1) * (track.Count - 1) / hoops;
            GameObject rect = Gate(path, i, track[k]);
            rect.transform.parent.parent.localRotation = Quaternion.Inverse(PathRotation) * Quaternion.LookRotation(track[k] - track[k - 1]);
            FlyPathCollider hoop = rect.AddComponent<FlyPathCollider>();
            if (last != null)
                last.next = hoop;
            last = hoop;
        }
        Resources.Register("Scene/" + name, path);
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
