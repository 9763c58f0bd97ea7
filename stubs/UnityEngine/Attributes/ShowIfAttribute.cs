// Stand-in for NaughtyAttributes' ShowIfAttribute (not the library): inspector visibility, no behaviour.
using System;

namespace NaughtyAttributes
{
    /// <summary>
    /// Shows a field in the inspector only while the named condition is true.
    /// </summary>
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition)
        {
            Condition = condition;
        }

        public string Condition { get; }
    }
}
