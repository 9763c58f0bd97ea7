// Stand-in for Unity's ParticleSystemRenderer (not the engine): the renderer of a particle system.
namespace UnityEngine
{
    /// <summary>
    /// Draws a ParticleSystem's particles with its material.
    /// </summary>
    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
