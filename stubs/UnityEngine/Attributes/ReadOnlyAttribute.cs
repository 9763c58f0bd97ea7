// Stand-in for NaughtyAttributes' ReadOnlyAttribute (not the library): a greyed-out field, no behaviour.
using System;

namespace NaughtyAttributes
{
    /// <summary>
    /// Shows a field as read-only in the inspector.
    /// </summary>
    public class ReadOnlyAttribute : Attribute
    {
    }
}
