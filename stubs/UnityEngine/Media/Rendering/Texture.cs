// Stand-in for Unity's Texture (not the engine): a named image without pixels.
namespace UnityEngine
{
    /// <summary>
    /// Base of image assets; only the name is kept.
    /// </summary>
    public class Texture : Object
    {
    }
}
