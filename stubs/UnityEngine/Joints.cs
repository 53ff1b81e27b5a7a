// Stand-in for Unity's joints: a SpringJoint pulls its rigidbody back towards the connected body once they are farther apart than maxDistance; FixedJoint only holds its values (plain physics).
using System;

namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor = Vector3.zero;
    }

    public class FixedJoint : Joint
    {
    }

    public class SpringJoint : Joint
    {
        public float spring = 2f;
        public float damper = 0.2f;
        public float maxDistance = 0f;

        // The connected anchor is taken, as the engine configures it by default, where the anchor was
        // at the first step: in the connected body's space, or in world space without one.
        bool m_Configured;
        Rigidbody m_ConfiguredBody;
        Vector3 m_ConnectedAnchor;

        internal override void ResetForCopy()
        {
            m_Configured = false;
        }

        internal void Step(float dt)
        {
            GameObject go = gameObject;
            if (go == null || !go.activeInHierarchy) return;
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb == null) return;
            Transform tr = transform;
            Vector3 a = tr.position + tr.rotation * anchor;
            if (!m_Configured || m_ConfiguredBody != connectedBody)
            {
                m_Configured = true;
                m_ConfiguredBody = connectedBody;
                m_ConnectedAnchor = connectedBody != null ? connectedBody.transform.InverseTransformPoint(a) : a;
            }
            Vector3 b = connectedBody != null ? connectedBody.transform.TransformPoint(m_ConnectedAnchor) : m_ConnectedAnchor;
            Vector3 d = b - a;
            float dist = d.magnitude;
            if (dist <= maxDistance || dist < 1e-6f) return;
            Vector3 dir = d / dist;
            Vector3 va = rb.GetPointVelocity(a);
            Vector3 vb = connectedBody != null ? connectedBody.GetPointVelocity(b) : Vector3.zero;
            float f = spring * (dist - maxDistance) + damper * Vector3.Dot(vb - va, dir);
            if (f <= 0f) return;
            rb.AddForceAtPosition(dir * f, a);
            if (connectedBody != null && !connectedBody.isKinematic)
                connectedBody.AddForceAtPosition(-dir * f, b);
        }
    }
}
