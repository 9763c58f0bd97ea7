// Stand-in for Unity's TextAreaAttribute (not the engine): a multi-line inspector box, no behaviour.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Shows a string field as a multi-line text area in the inspector.
    /// </summary>
    public class TextAreaAttribute : Attribute
    {
        public readonly int minLines;
        public readonly int maxLines;

        public TextAreaAttribute(int minLines, int maxLines)
        {
            this.minLines = minLines;
            this.maxLines = maxLines;
        }
    }
}
