// Stand-in for Unity's Sprite (not the engine): a blank placeholder with a name.
namespace UnityEngine
{
    /// <summary>
    /// A picture a SpriteRenderer or Image shows; nothing but its name is kept.
    /// </summary>
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}
