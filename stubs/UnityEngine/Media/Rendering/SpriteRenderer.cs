// Stand-in for Unity's SpriteRenderer (not the engine): keeps the sprite, size and colour it would draw.
namespace UnityEngine
{
    /// <summary>
    /// Draws a sprite with a size and tint colour.
    /// </summary>
    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;
        private Vector2 m_Size = new Vector2(1, 1);
        private Color m_Color = Color.white;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public Vector2 size
        {
            get => m_Size;
            set => m_Size = value;
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }
}
