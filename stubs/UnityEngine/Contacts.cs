// Stand-in for the engine's contact reports: after each fixed step, the enabled BoxColliders of active
// objects that overlap (oriented boxes, separating-axis test) send OnTriggerEnter/Stay/Exit(Collider)
// when either is a trigger, else OnCollisionEnter/Stay/Exit(Collision) when a non-kinematic rigidbody
// takes part, to the objects of both colliders and of their rigidbodies, as the engine does. A pair
// needs a rigidbody on one side, and colliders of the same rigidbody never touch. No collision is
// solved: the bodies pass through each other unless the scripts act.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Contacts
    {
        sealed class Shape
        {
            internal BoxCollider box;
            internal Rigidbody body;
            internal Vector3 center;
            internal Vector3[] half = new Vector3[3];
            internal float radius;
        }

        sealed class Pair
        {
            internal BoxCollider a, b;
            internal bool trigger;
        }

        // The pairs that touched at the last fixed step, by their colliders' instance ids.
        static Dictionary<long, Pair> s_Touching = new Dictionary<long, Pair>();

        internal static void Reset() { s_Touching.Clear(); }

        internal static void Send()
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            List<Shape> shapes = new List<Shape>();
            for (int i = 0; i < boxes.Length; i++)
            {
                if (!boxes[i].enabled) continue;
                Rigidbody body = boxes[i].attachedBody;
                if (body != null && !body.detectCollisions) continue;
                shapes.Add(MakeShape(boxes[i], body));
            }

            Dictionary<long, Pair> touching = new Dictionary<long, Pair>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if (a.body == null && b.body == null || a.body == b.body) continue;
                    bool trigger = a.box.isTrigger || b.box.isTrigger;
                    if (!trigger && !Dynamic(a.body) && !Dynamic(b.body)) continue;
                    if (!Overlap(a, b)) continue;
                    touching[Key(a.box, b.box)] = new Pair { a = a.box, b = b.box, trigger = trigger };
                }
            }

            Dictionary<long, Pair> before = s_Touching;
            s_Touching = touching;
            foreach (KeyValuePair<long, Pair> kv in touching)
                Report(kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter");
            foreach (KeyValuePair<long, Pair> kv in before)
            {
                // A collider that was disabled, deactivated or destroyed leaves without a message.
                Pair p = kv.Value;
                if (touching.ContainsKey(kv.Key) || !Live(p.a) || !Live(p.b)) continue;
                Report(p, "Exit");
            }
        }

        static bool Dynamic(Rigidbody body) { return body != null && !body.isKinematic; }

        static bool Live(BoxCollider box) { return box != null && box.enabled && box.gameObject.activeInHierarchy; }

        static long Key(BoxCollider a, BoxCollider b)
        {
            return ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
        }

        static void Report(Pair p, string phase)
        {
            if (p.trigger)
            {
                Deliver(p.a, "OnTrigger" + phase, p.b);
                Deliver(p.b, "OnTrigger" + phase, p.a);
            }
            else
            {
                Deliver(p.a, "OnCollision" + phase, MakeCollision(p.a, p.b));
                Deliver(p.b, "OnCollision" + phase, MakeCollision(p.b, p.a));
            }
        }

        // To the collider's object and to its rigidbody's, once each; a message may end either.
        static void Deliver(BoxCollider self, string message, object value)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            Rigidbody body = self.attachedBody;
            FrameLoop.SendMessage(go, message, value, true, SendMessageOptions.DontRequireReceiver, 0);
            if (body != null && body.gameObject != go)
                FrameLoop.SendMessage(body.gameObject, message, value, true, SendMessageOptions.DontRequireReceiver, 0);
        }

        // What self's side reads: the other side's object, the velocity between the two and one
        // contact, the point of the other box nearest self's centre.
        static Collision MakeCollision(BoxCollider self, BoxCollider other)
        {
            Rigidbody mine = self.attachedBody, theirs = other.attachedBody;
            Shape s = MakeShape(self, mine), o = MakeShape(other, theirs);
            Collision c = new Collision();
            c.m_GameObject = theirs != null ? theirs.gameObject : other.gameObject;
            c.m_RelativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero);
            Vector3 point = o.center;
            for (int i = 0; i < 3; i++)
            {
                float e = o.half[i].magnitude;
                if (e < 1e-9f) continue;
                Vector3 u = o.half[i] / e;
                point += u * Mathf.Clamp(Vector3.Dot(s.center - o.center, u), -e, e);
            }
            c.m_Contacts = new[] { new ContactPoint { m_Point = point } };
            return c;
        }

        static Shape MakeShape(BoxCollider box, Rigidbody body)
        {
            Transform tr = box.transform;
            Shape s = new Shape { box = box, body = body };
            s.center = tr.TransformPoint(box.center);
            Vector3 h = box.size * 0.5f;
            s.half[0] = tr.TransformPoint(box.center + new Vector3(h.x, 0f, 0f)) - s.center;
            s.half[1] = tr.TransformPoint(box.center + new Vector3(0f, h.y, 0f)) - s.center;
            s.half[2] = tr.TransformPoint(box.center + new Vector3(0f, 0f, h.z)) - s.center;
            s.radius = s.half[0].magnitude + s.half[1].magnitude + s.half[2].magnitude;
            return s;
        }

        // Separating-axis test of two oriented boxes: the three face normals of each and their
        // nine cross products.
        static bool Overlap(Shape a, Shape b)
        {
            Vector3 d = b.center - a.center;
            if (d.magnitude > a.radius + b.radius) return false;
            for (int i = 0; i < 3; i++)
            {
                if (Separates(a.half[i], a, b, d) || Separates(b.half[i], a, b, d)) return false;
                for (int j = 0; j < 3; j++)
                    if (Separates(Vector3.Cross(a.half[i], b.half[j]), a, b, d)) return false;
            }
            return true;
        }

        static bool Separates(Vector3 axis, Shape a, Shape b, Vector3 d)
        {
            float len = axis.magnitude;
            if (len < 1e-9f) return false;
            axis /= len;
            float ra = 0f, rb = 0f;
            for (int i = 0; i < 3; i++)
            {
                ra += Math.Abs(Vector3.Dot(a.half[i], axis));
                rb += Math.Abs(Vector3.Dot(b.half[i], axis));
            }
            return Math.Abs(Vector3.Dot(d, axis)) > ra + rb;
        }
    }
}
