// Stand-in for Unity's Rigidbody: integrates gravity, forces, torques, drag and velocities on each fixed step and moves the transform (plain physics; the inertia about the body's own axes comes from its solid box colliders, as the engine derives it from the colliders).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        float m_Mass = 1f;
        Vector3 m_Velocity;
        Vector3 m_AngularVelocity;
        bool m_Sleeping;

        // Accumulated since the last step, applied by the next one.
        Vector3 m_Force, m_Acceleration, m_Impulse, m_VelocityChange;
        Vector3 m_Torque, m_AngularAcceleration, m_AngularImpulse, m_AngularVelocityChange;
        Vector3 m_ExplosionPoint;
        float m_ExplosionForce, m_ExplosionRadius;
        bool m_Explosion;

        // Inertia per kilogram about the body's own axes, worked out on the first step that needs it.
        Vector3 m_UnitInertia;
        bool m_InertiaKnown;

        // Pose computed by the last step, written by WritePose.
        Vector3 m_NewPosition;
        Quaternion m_NewRotation;

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = value > 1e-7f ? value : 1e-7f; }
        }

        public float drag = 0f;
        public float angularDrag = 0.05f;
        public bool isKinematic = false;
        public bool detectCollisions = true;
        public Vector3 centerOfMass = Vector3.zero;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; m_Sleeping = false; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: m_Force += force; break;
                case ForceMode.Acceleration: m_Acceleration += force; break;
                case ForceMode.Impulse: m_Impulse += force; break;
                case ForceMode.VelocityChange: m_VelocityChange += force; break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * new Vector3(x, y, z), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: m_Torque += torque; break;
                case ForceMode.Acceleration: m_AngularAcceleration += torque; break;
                case ForceMode.Impulse: m_AngularImpulse += torque; break;
                case ForceMode.VelocityChange: m_AngularVelocityChange += torque; break;
            }
        }

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(transform.rotation * new Vector3(x, y, z), mode);
        }

        // Force pushing away from explosionPosition, falling off linearly to nothing at explosionRadius,
        // applied at the centre of mass for the next step.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            m_Sleeping = false;
            m_Explosion = true;
            m_ExplosionForce = explosionForce;
            m_ExplosionPoint = explosionPosition;
            m_ExplosionRadius = explosionRadius;
        }

        public void Sleep()
        {
            m_Sleeping = true;
            m_Velocity = Vector3.zero;
            m_AngularVelocity = Vector3.zero;
            ClearAccumulators();
        }

        public void WakeUp()
        {
            m_Sleeping = false;
        }

        internal Vector3 worldCenterOfMass
        {
            get { return transform.position + transform.rotation * centerOfMass; }
        }

        internal Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass);
        }

        internal void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            m_Sleeping = false;
            m_Force += force;
            m_Torque += Vector3.Cross(position - worldCenterOfMass, force);
        }

        // Changes the velocities at once.
        internal void ApplyImpulseAtPosition(Vector3 impulse, Vector3 position)
        {
            m_Velocity += impulse / m_Mass;
            m_AngularVelocity += AngularChange(Vector3.Cross(position - worldCenterOfMass, impulse));
        }

        // The mass the body puts up against a push along direction (a unit vector) at position, with the turn it takes.
        internal float EffectiveMass(Vector3 position, Vector3 direction)
        {
            Vector3 arm = Vector3.Cross(position - worldCenterOfMass, direction);
            return 1f / (1f / m_Mass + Vector3.Dot(arm, AngularChange(arm)));
        }

        // The change of angular velocity an angular impulse (world axes) makes.
        Vector3 AngularChange(Vector3 angularImpulse)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * angularImpulse;
            Vector3 inertia = UnitInertia() * m_Mass;
            return transform.rotation * new Vector3(local.x / inertia.x, local.y / inertia.y, local.z / inertia.z);
        }

        // Each solid box collider of the body is a box of even density holding its share of the mass by its
        // volume; its inertia about the body's axes is taken about the centre of mass. A body with none
        // has 1 m^2 about every axis.
        Vector3 UnitInertia()
        {
            if (m_InertiaKnown) return m_UnitInertia;
            m_InertiaKnown = true;
            m_UnitInertia = new Vector3(1f, 1f, 1f);
            Transform tr = transform;
            float total = 0f;
            Vector3 sum = Vector3.zero;
            foreach (BoxCollider box in GetComponentsInChildren<BoxCollider>(true))
            {
                if (box.isTrigger || box.attachedBody != this) continue;
                Vector3 size = Vector3.Scale(box.size, box.transform.lossyScale);
                float volume = Math.Abs(size.x * size.y * size.z);
                Vector3 c = tr.InverseTransformPoint(box.transform.TransformPoint(box.center)) - centerOfMass;
                sum += volume * new Vector3((size.y * size.y + size.z * size.z) / 12f + c.y * c.y + c.z * c.z,
                    (size.x * size.x + size.z * size.z) / 12f + c.x * c.x + c.z * c.z,
                    (size.x * size.x + size.y * size.y) / 12f + c.x * c.x + c.y * c.y);
                total += volume;
            }
            if (total > 1e-9f) m_UnitInertia = sum / total;
            return m_UnitInertia;
        }

        void ClearAccumulators()
        {
            m_Force = m_Acceleration = m_Impulse = m_VelocityChange = Vector3.zero;
            m_Torque = m_AngularAcceleration = m_AngularImpulse = m_AngularVelocityChange = Vector3.zero;
            m_Explosion = false;
        }

        // Advances velocities and computes the new pose; returns false when the body does not move.
        internal bool Integrate(float dt)
        {
            if (isKinematic || m_Sleeping)
            {
                ClearAccumulators();
                return false;
            }
            Transform tr = transform;
            Vector3 pos = tr.position;
            Quaternion rot = tr.rotation;
            Vector3 com = pos + rot * centerOfMass;

            if (m_Explosion)
            {
                Vector3 away = com - m_ExplosionPoint;
                float dist = away.magnitude;
                if (dist <= m_ExplosionRadius && m_ExplosionRadius > 0f)
                {
                    Vector3 dir = dist > 1e-6f ? away / dist : Vector3.up;
                    m_Force += dir * (m_ExplosionForce * (1f - dist / m_ExplosionRadius));
                }
            }

            m_Velocity += (Physics.gravity + m_Force / m_Mass + m_Acceleration) * dt + m_Impulse / m_Mass + m_VelocityChange;
            m_AngularVelocity += AngularChange(m_Torque * dt + m_AngularImpulse) + m_AngularAcceleration * dt + m_AngularVelocityChange;
            ClearAccumulators();

            m_Velocity *= Math.Max(0f, 1f - dt * drag);
            m_AngularVelocity *= Math.Max(0f, 1f - dt * angularDrag);

            com += m_Velocity * dt;
            float w = m_AngularVelocity.magnitude;
            if (w > 1e-9f)
            {
                Quaternion step = Quaternion.AngleAxis(w * dt * (180f / (float)Math.PI), m_AngularVelocity / w);
                rot = PhysicsMath.Normalize(step * rot);
            }
            m_NewRotation = rot;
            m_NewPosition = com - rot * centerOfMass;
            return true;
        }

        internal void WritePose()
        {
            Transform tr = transform;
            tr.position = m_NewPosition;
            tr.rotation = m_NewRotation;
        }
    }
}
