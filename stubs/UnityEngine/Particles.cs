// Stand-in for Unity's particle systems and legacy emitters: keep their play/stop/emit state and particle counts and draw nothing (blank particles).
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;
        int m_ParticleCount;

        public Color startColor = new Color(1f, 1f, 1f, 1f);
        public float startSize = 1f;

        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing && m_ParticleCount == 0; } }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_ParticleCount = 0;
        }

        public void Clear(bool withChildren = true)
        {
            m_ParticleCount = 0;
        }

        public void Emit(int count)
        {
            if (count > 0) m_ParticleCount += count;
        }
    }

    // A legacy particle (its data is not kept: nothing is drawn).
    public struct Particle
    {
    }

    public class ParticleEmitter : Component
    {
        // Emitted particles live this many seconds of scaled time, then count no more.
        const float Lifetime = 3f;
        List<float> m_Deaths = new List<float>();

        public bool emit = true;

        public Particle[] particles
        {
            get
            {
                float now = Time.time;
                m_Deaths.RemoveAll(t => t <= now);
                return new Particle[m_Deaths.Count];
            }
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) m_Deaths.Add(Time.time + Lifetime);
        }

        internal override void ResetForCopy()
        {
            m_Deaths = new List<float>();
        }

        public void ClearParticles()
        {
            m_Deaths.Clear();
        }
    }

    public class EllipsoidParticleEmitter : ParticleEmitter
    {
        public float maxSize = 1f;
    }

    public class ParticleRenderer : Renderer
    {
    }
}
