// Stand-in for NaughtyAttributes' HideIfAttribute (not the library): inspector visibility, no behaviour.
using System;

namespace NaughtyAttributes
{
    /// <summary>
    /// Hides a field in the inspector while the named condition is true.
    /// </summary>
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition)
        {
            Condition = condition;
        }

        public string Condition { get; }
    }
}
