// Stand-in for Unity's RectTransform (not the engine): a Transform with a size.
namespace UnityEngine
{
    /// <summary>
    /// The Transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
        private Vector2 m_SizeDelta;

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }
    }
}
