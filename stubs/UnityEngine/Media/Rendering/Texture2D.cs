// Stand-in for Unity's Texture2D (not the engine): only the built-in white texture.
namespace UnityEngine
{
    /// <summary>
    /// A 2D image asset; whiteTexture is the engine's plain white one.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        private Texture2D()
        {
        }

        public static Texture2D whiteTexture { get; } = new Texture2D { name = "UnityWhite" };
    }
}
