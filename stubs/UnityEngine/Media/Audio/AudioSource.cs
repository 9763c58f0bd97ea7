// Stand-in for Unity's AudioSource (not the engine): plays nothing, but knows how long a clip plays.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// Plays a clip; isPlaying holds until clip.length / |pitch| seconds of unscaled time have passed.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1;
        private float m_Pitch = 1;
        private float m_SpatialBlend;
        private AudioMixerGroup m_OutputAudioMixerGroup;
        [NonSerialized] private bool playing;
        [NonSerialized] private float playStart;

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = value;
        }

        public float pitch
        {
            get => m_Pitch;
            set => m_Pitch = value;
        }

        public float spatialBlend
        {
            get => m_SpatialBlend;
            set => m_SpatialBlend = value;
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get => m_OutputAudioMixerGroup;
            set => m_OutputAudioMixerGroup = value;
        }

        public bool isPlaying => playing && m_Clip != null && Time.unscaledTime - playStart < m_Clip.length / Mathf.Abs(m_Pitch);

        public void Play()
        {
            playing = m_Clip != null;
            playStart = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
