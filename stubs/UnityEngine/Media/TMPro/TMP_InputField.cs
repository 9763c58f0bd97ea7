// Stand-in for TextMesh Pro's TMP_InputField (not the engine): text that raises onValueChanged when it changes.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    /// <summary>
    /// An editable text field; a change of text invokes onValueChanged with the new text.
    /// </summary>
    public class TMP_InputField : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";
        private UnityEvent<string> m_OnValueChanged = new UnityEvent<string>();

        public string text
        {
            get => m_Text;
            set
            {
                string newText = value ?? "";
                if (newText == m_Text)
                {
                    return;
                }
                m_Text = newText;
                m_OnValueChanged.Invoke(newText);
            }
        }

        public UnityEvent<string> onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        /// <summary>
        /// Makes this the selected UI element; there is no event system here, so nothing follows.
        /// </summary>
        public void Select()
        {
        }
    }
}
