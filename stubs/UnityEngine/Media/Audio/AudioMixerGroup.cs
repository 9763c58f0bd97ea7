// Stand-in for Unity's AudioMixerGroup (not the engine): a named output an AudioSource points at.
namespace UnityEngine.Audio
{
    /// <summary>
    /// A group of a mixer that sources send their sound to.
    /// </summary>
    public sealed class AudioMixerGroup : Object
    {
    }
}
