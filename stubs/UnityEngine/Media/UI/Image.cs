// Stand-in for Unity UI's Image (not the engine): keeps the sprite it would show.
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI element showing a sprite.
    /// </summary>
    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }
    }
}
