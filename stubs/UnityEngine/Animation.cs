// Stand-in for Unity's legacy Animation: each named state keeps its time, speed and play state; a state plays for its clip's length at its speed in scaled time; nothing is animated on the objects (blank).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal float m_Length = 1f;

        // Seconds; a clip the stand-in makes for a state that no one added is one second long.
        public float length { get { return m_Length; } }

        // Poses nothing: the stand-in holds no curves.
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    public sealed class AnimationState
    {
        readonly AnimationClip m_Clip;
        float m_NormalizedTime;
        float m_Stamp;
        internal bool m_Playing;

        internal AnimationState(AnimationClip clip)
        {
            m_Clip = clip;
        }

        public AnimationClip clip { get { return m_Clip; } }

        public float speed = 1f;

        public float normalizedTime
        {
            get { Settle(); return m_NormalizedTime; }
            set { Settle(); m_NormalizedTime = value; }
        }

        internal bool isPlaying
        {
            get { Settle(); return m_Playing; }
        }

        internal void Start()
        {
            Settle();
            m_Playing = true;
            m_Stamp = Time.time;
        }

        internal void Stop()
        {
            m_Playing = false;
            m_NormalizedTime = 0f;
        }

        // Advances the time by the scaled time since the last look; a clip that runs past either end
        // stops there.
        void Settle()
        {
            float now = Time.time;
            float elapsed = now - m_Stamp;
            // Time.time inside a fixed step may lag the frame's time: time only moves forward here.
            if (elapsed <= 0f) return;
            m_Stamp = now;
            if (!m_Playing) return;
            float length = m_Clip.length;
            if (length <= 0f) { m_Playing = false; return; }
            m_NormalizedTime += elapsed * speed / length;
            if (m_NormalizedTime >= 1f && speed > 0f) { m_NormalizedTime = 1f; m_Playing = false; }
            else if (m_NormalizedTime <= 0f && speed < 0f) { m_NormalizedTime = 0f; m_Playing = false; }
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        // The state of the named clip. The stand-in has no clip files, so a name asked for the first
        // time gets a state over a blank one-second clip.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_States.TryGetValue(name, out state))
                {
                    AnimationClip clip = new AnimationClip();
                    clip.name = name;
                    state = new AnimationState(clip);
                    m_States[name] = state;
                }
                return state;
            }
        }

        // A copy made by Instantiate has the same clips in states of its own.
        internal override void ResetForCopy()
        {
            Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> p in m_States) states[p.Key] = new AnimationState(p.Value.clip);
            m_States = states;
        }

        public void Blend(string animation)
        {
            this[animation].Start();
        }

        public bool IsPlaying(string name)
        {
            AnimationState state;
            return m_States.TryGetValue(name, out state) && state.isPlaying;
        }

        public void Stop(string name)
        {
            AnimationState state;
            if (m_States.TryGetValue(name, out state)) state.Stop();
        }
    }
}
