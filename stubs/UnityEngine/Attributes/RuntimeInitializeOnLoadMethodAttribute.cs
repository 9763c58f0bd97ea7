// Stand-in for Unity's RuntimeInitializeOnLoadMethodAttribute (not the engine): read by the boot.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a static method the engine calls at start-up in the given phase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
            this.loadType = loadType;
        }

        public RuntimeInitializeLoadType loadType { get; }
    }
}
