// Stand-in for Unity UI's Graphic (not the engine): a UI element with a colour.
namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the UI elements that draw, tinted by color.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }
}
