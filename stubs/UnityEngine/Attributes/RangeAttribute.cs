// Stand-in for Unity's RangeAttribute (not the engine): an inspector slider range, no behaviour.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Limits a number field to a range in the inspector.
    /// </summary>
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
