// Stand-in for Unity's colliders: BoxCollider is what raycasts and wheels touch; WheelCollider casts a ray down each fixed step and pushes its rigidbody with a spring-damper suspension, a drive/brake force and a lateral friction impulse (plain physics).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The rigidbody this collider belongs to: the nearest one up the hierarchy.
        internal Rigidbody attachedBody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;

        public Collider collider { get { return m_Collider; } set { m_Collider = value; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public JointSpring suspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;

        bool m_Grounded;
        WheelHit m_Hit;

        // Ground contact of the last fixed step.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = m_Grounded ? m_Hit : new WheelHit();
            return m_Grounded;
        }

        // One fixed step. The ray starts at the wheel's centre and goes down the transform's -up for
        // suspensionDistance + radius; compression 0 is the fully extended suspension.
        // targetPosition 1 rests fully extended, 0 fully compressed.
        internal void Step(float dt)
        {
            m_Grounded = false;
            GameObject go = gameObject;
            if (!enabled || go == null || !go.activeInHierarchy) return;
            Rigidbody rb = attachedBody;
            if (rb == null || rb.isKinematic) return;
            float length = suspensionDistance + radius;
            if (length <= 0f) return;

            Transform tr = transform;
            Vector3 up = tr.up;
            RaycastHit ray;
            if (!Physics.RaycastBoxes(tr.position, -up, length, ~0, rb, out ray)) return;

            m_Grounded = true;
            m_Hit.m_Collider = ray.collider;
            m_Hit.m_Point = ray.point;

            float compression = length - ray.distance;
            float rest = (1f - suspensionSpring.targetPosition) * suspensionDistance;
            Vector3 pointVelocity = rb.GetPointVelocity(ray.point);
            // The rate the ray's hit distance shrinks: the approach to the ground along its normal,
            // over the ray's slant, so that rolling on with the wheel tilted neither compresses nor
            // extends it.
            float compressionSpeed = -Vector3.Dot(pointVelocity, ray.normal) / Mathf.Max(Vector3.Dot(up, ray.normal), 0.1f);
            float load = suspensionSpring.spring * (compression - rest) + suspensionSpring.damper * compressionSpeed;
            if (load < 0f) load = 0f;

            // Wheel axes on the ground plane, turned by the steer angle.
            Vector3 n = ray.normal;
            Vector3 forward = Quaternion.AngleAxis(steerAngle, up) * tr.forward;
            forward = forward - n * Vector3.Dot(forward, n);
            float fl = forward.magnitude;
            if (fl < 1e-6f) { rb.AddForceAtPosition(up * load, ray.point); return; }
            forward /= fl;
            Vector3 side = Vector3.Cross(n, forward);

            float vForward = Vector3.Dot(pointVelocity, forward);
            float vSide = Vector3.Dot(pointVelocity, side);
            // The share of the body's mass this wheel carries, from its load.
            float g = Physics.gravity.magnitude;
            float share = g > 1e-6f ? load / g : 0f;

            float longitudinal = radius > 1e-6f ? motorTorque / radius : 0f;
            if (radius > 1e-6f && brakeTorque > 0f)
            {
                float brake = Math.Min(brakeTorque / radius, Math.Abs(vForward) * share / dt);
                longitudinal -= Math.Sign(vForward) * brake;
            }
            float maxForward = load * forwardFriction.stiffness;
            longitudinal = Mathf.Clamp(longitudinal, -maxForward, maxForward);

            // The sideways grip acts at once, as an impulse that stops the slip at the contact (the
            // body's effective mass there, with its turn), so the wheels after it see the result.
            float maxSide = load * sidewaysFriction.stiffness * dt;
            rb.ApplyImpulseAtPosition(side * Mathf.Clamp(-vSide * rb.EffectiveMass(ray.point, side), -maxSide, maxSide), ray.point);

            rb.AddForceAtPosition(up * load + forward * longitudinal, ray.point);
        }
    }
}
