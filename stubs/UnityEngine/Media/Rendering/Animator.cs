// Stand-in for Unity's Animator (not the engine): plays nothing, keeps its bool parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drives animation from named parameters; only bools are kept.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }
}
