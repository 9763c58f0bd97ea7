// Stand-in for Unity's ParticleSystem (not the engine): no particles, only its play state and emission rate.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Emits particles; playing from the start, as with Unity's play on awake.
    /// </summary>
    public sealed partial class ParticleSystem : Component
    {
        private MinMaxCurve m_RateOverTime = new MinMaxCurve(10);
        [NonSerialized] private bool playing = true;
        [NonSerialized] private bool stopped;

        public bool isPlaying => playing;

        public bool isStopped => stopped;

        public EmissionModule emission => new EmissionModule(this);

        public void Play()
        {
            playing = true;
            stopped = false;
        }

        public void Stop()
        {
            playing = false;
            stopped = true;
        }

        /// <summary>
        /// Fast-forwards by t seconds and leaves the system paused, as Unity's Simulate does.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            playing = false;
            stopped = false;
        }
    }
}
