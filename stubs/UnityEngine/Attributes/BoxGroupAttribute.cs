// Stand-in for NaughtyAttributes' BoxGroupAttribute (not the library): an inspector group, no behaviour.
using System;

namespace NaughtyAttributes
{
    /// <summary>
    /// Groups fields in a box in the inspector.
    /// </summary>
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string name = "")
        {
            Name = name;
        }

        public string Name { get; }
    }
}
