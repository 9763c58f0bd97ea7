// Stand-in for Unity UI's Button (not the engine): a click event and selection.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A clickable UI element; clicking it invokes onClick.
    /// </summary>
    public class Button : MonoBehaviour
    {
        private UnityEvent m_OnClick = new UnityEvent();

        public UnityEvent onClick
        {
            get => m_OnClick;
            set => m_OnClick = value;
        }

        /// <summary>
        /// Makes this the selected UI element; there is no event system here, so nothing follows.
        /// </summary>
        public virtual void Select()
        {
        }
    }
}
