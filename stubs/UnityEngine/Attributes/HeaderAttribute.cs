// Stand-in for Unity's HeaderAttribute (not the engine): an inspector heading, no behaviour.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Puts a heading above a field in the inspector.
    /// </summary>
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
