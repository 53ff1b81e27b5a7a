// Stand-in for Unity's audio: an AudioSource that plays is marked playing for its clip's length in scaled time (at its pitch; a looping one until stopped) and sounds nothing (blank sound).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float m_Length;

        AudioClip() { }

        public float length { get { return m_Length; } }

        // A silent clip lengthSamples / frequency seconds long.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    public class AudioListener : Behaviour
    {
        static bool s_Pause;

        public static float volume = 1f;

        // Pauses every source: their play time stands still until unpaused.
        public static bool pause
        {
            get { return s_Pause; }
            set
            {
                AudioSource.SettleAll();
                s_Pause = value;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> s_Playing = new List<AudioSource>();

        AudioClip m_Clip;
        bool m_Playing;
        bool m_Paused;
        float m_Position;
        float m_Stamp;

        public float volume = 1f;
        public float pitch = 1f;
        public float dopplerLevel = 1f;
        public bool loop = false;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { Settle(); m_Clip = value; m_Playing = false; m_Paused = false; s_Playing.Remove(this); }
        }

        public bool isPlaying
        {
            get
            {
                Settle();
                return m_Playing && !m_Paused;
            }
        }

        // Starts the clip from its beginning; a paused source goes on from where it was.
        public void Play()
        {
            Settle();
            if (m_Playing && m_Paused)
            {
                m_Paused = false;
                return;
            }
            m_Position = 0f;
            m_Paused = false;
            m_Stamp = Time.time;
            m_Playing = m_Clip != null && (loop || m_Clip.length > 0f);
            if (m_Playing && !s_Playing.Contains(this)) s_Playing.Add(this);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Position = 0f;
            s_Playing.Remove(this);
        }

        public void Pause()
        {
            Settle();
            if (m_Playing) m_Paused = true;
        }

        // A copy made by Instantiate is not playing.
        internal override void ResetForCopy()
        {
            m_Playing = false;
            m_Paused = false;
            m_Position = 0f;
        }

        // Advances the play position by the scaled time since the last look.
        void Settle()
        {
            float now = Time.time;
            float elapsed = now - m_Stamp;
            // Time.time inside a fixed step may lag the frame's time: time only moves forward here.
            if (elapsed <= 0f) return;
            m_Stamp = now;
            if (!m_Playing || m_Paused || AudioListener.pause) return;
            m_Position += elapsed * Math.Abs(pitch);
            if (!loop && m_Clip != null && m_Position >= m_Clip.length)
            {
                m_Playing = false;
                m_Position = 0f;
                s_Playing.Remove(this);
            }
        }

        internal static void SettleAll()
        {
            AudioSource[] playing = s_Playing.ToArray();
            for (int i = 0; i < playing.Length; i++) playing[i].Settle();
        }
    }
}
