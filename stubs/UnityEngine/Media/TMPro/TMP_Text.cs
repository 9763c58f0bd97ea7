// Stand-in for TextMesh Pro's TMP_Text (not the engine): keeps the text and font size it would show.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Base of the text components: text, font size and (from Graphic) colour.
    /// </summary>
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private float m_fontSize = 36;

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }
    }
}
