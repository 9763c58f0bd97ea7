// Stand-in for Unity's AudioClip (not the engine): a named length of sound without samples.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset; only its length in seconds is kept.
    /// </summary>
    public sealed class AudioClip : Object
    {
        private float m_Length;

        private AudioClip()
        {
        }

        public float length => m_Length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Length = (float)lengthSamples / frequency };
        }
    }
}
