// Stand-in for Unity's Physics: raycasts against enabled BoxColliders and the fixed-step simulation of rigidbodies, wheels and spring joints, then the trigger and collision messages (Contacts.cs); plain physics, no collision solving.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedBody : null; } }
    }

    // Contact data of a collision, as Contacts.cs reports it.
    public struct ContactPoint
    {
        internal Vector3 m_Point;

        public Vector3 point { get { return m_Point; } }
    }

    public class Collision
    {
        internal Vector3 m_RelativeVelocity;
        internal ContactPoint[] m_Contacts = new ContactPoint[0];
        internal GameObject m_GameObject;

        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint[] contacts { get { return m_Contacts; } }
        public GameObject gameObject { get { return m_GameObject; } }
    }

    public class Physics
    {
        internal static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return RaycastBoxes(ray.origin, ray.direction, maxDistance, layerMask, null, out hitInfo);
        }

        // Nearest hit of the ray on an enabled BoxCollider of an active object on a layer of the mask.
        // Boxes whose attached rigidbody is `ignore`, and boxes that contain the origin, are skipped;
        // a wheel's ray (`ignore` set) passes through triggers.
        internal static bool RaycastBoxes(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Rigidbody ignore, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float len = direction.magnitude;
            if (len < 1e-12f || maxDistance < 0f) return false;
            Vector3 dir = direction / len;
            bool found = false;
            float best = maxDistance;
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            for (int i = 0; i < boxes.Length; i++)
            {
                BoxCollider box = boxes[i];
                if (box == null || !box.enabled) continue;
                GameObject go = box.gameObject;
                if (go == null || !go.activeInHierarchy) continue;
                if ((layerMask & (1 << go.layer)) == 0) continue;
                if (ignore != null && (box.isTrigger || box.attachedBody == ignore)) continue;
                float t;
                Vector3 normal;
                if (IntersectBox(box, origin, dir, out t, out normal) && t <= best)
                {
                    best = t;
                    found = true;
                    hitInfo.m_Point = origin + dir * t;
                    hitInfo.m_Normal = normal;
                    hitInfo.m_Distance = t;
                    hitInfo.m_Collider = box;
                }
            }
            return found;
        }

        // Slab test in the box's local space (the transform's TRS, then center and size).
        static bool IntersectBox(BoxCollider box, Vector3 origin, Vector3 dir, out float tHit, out Vector3 normal)
        {
            tHit = 0f;
            normal = Vector3.zero;
            Transform tr = box.transform;
            Vector3 lo = tr.InverseTransformPoint(origin);
            Vector3 ld = tr.InverseTransformPoint(origin + dir) - lo;
            Vector3 c = box.center;
            Vector3 h = box.size * 0.5f;
            float[] o = { lo.x - c.x, lo.y - c.y, lo.z - c.z };
            float[] d = { ld.x, ld.y, ld.z };
            float[] e = { Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z) };
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < -e[i] || o[i] > e[i]) return false;
                    continue;
                }
                float t1 = (-e[i] - o[i]) / d[i];
                float t2 = (e[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tNear) { tNear = t1; axis = i; sign = s; }
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) return false;
            }
            // Origin inside the box (or the box behind the ray): no hit, as the engine reports.
            if (axis < 0 || tNear < 0f) return false;
            tHit = tNear;
            Vector3 ln = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
            // Local face normal to world: rotation and the sign of the scale (TransformPoint keeps both).
            Vector3 wn = tr.TransformPoint(ln) - tr.TransformPoint(Vector3.zero);
            normal = wn.magnitude > 1e-12f ? wn / wn.magnitude : Vector3.up;
            return true;
        }

        // One fixed step: wheel and spring-joint forces, then integration of every awake, non-kinematic
        // rigidbody on an active object. Called by the frame loop after FixedUpdate.
        internal static void Simulate(float dt)
        {
            if (dt <= 0f) return;
            WheelCollider[] wheels = Object.FindObjectsOfType<WheelCollider>();
            for (int i = 0; i < wheels.Length; i++)
                if (wheels[i] != null) wheels[i].Step(dt);

            SpringJoint[] springs = Object.FindObjectsOfType<SpringJoint>();
            for (int i = 0; i < springs.Length; i++)
                if (springs[i] != null) springs[i].Step(dt);

            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            // Every pose is computed from the state before the step, then written parents first, so
            // a moving parent does not drag a child body that has its own velocity.
            List<Rigidbody> moved = new List<Rigidbody>();
            for (int i = 0; i < bodies.Length; i++)
            {
                Rigidbody rb = bodies[i];
                if (rb == null) continue;
                if (rb.Integrate(dt)) moved.Add(rb);
            }
            moved.Sort((a, b) => Depth(a.transform).CompareTo(Depth(b.transform)));
            for (int i = 0; i < moved.Count; i++) moved[i].WritePose();
            Contacts.Send();
        }

        static int Depth(Transform t)
        {
            int n = 0;
            while (t != null && t.parent != null) { n++; t = t.parent; }
            return n;
        }
    }

    // Small vector helpers for the physics stand-in (rotation by a quaternion's inverse).
    internal static class PhysicsMath
    {
        internal static Vector3 InverseRotate(Quaternion q, Vector3 v)
        {
            return Rotate(-q.x, -q.y, -q.z, q.w, v);
        }

        internal static Vector3 Rotate(float qx, float qy, float qz, float qw, Vector3 v)
        {
            // v' = v + 2w (q x v) + 2 q x (q x v)
            float tx = 2f * (qy * v.z - qz * v.y);
            float ty = 2f * (qz * v.x - qx * v.z);
            float tz = 2f * (qx * v.y - qy * v.x);
            return new Vector3(
                v.x + qw * tx + (qy * tz - qz * ty),
                v.y + qw * ty + (qz * tx - qx * tz),
                v.z + qw * tz + (qx * ty - qy * tx));
        }

        internal static Quaternion Normalize(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-12f) return Quaternion.identity;
            q.x /= n; q.y /= n; q.z /= n; q.w /= n;
            return q;
        }
    }
}
