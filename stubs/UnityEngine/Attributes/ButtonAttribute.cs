// Stand-in for NaughtyAttributes' ButtonAttribute (not the library): an inspector button, no behaviour.
using System;

namespace NaughtyAttributes
{
    /// <summary>
    /// Shows a method as a button in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
    }
}
