// Stand-in for Unity's AudioMixer (not the engine): keeps the exposed parameters that were set.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>
    /// A mixer asset holding named float parameters; GetFloat is false for one never set.
    /// </summary>
    public sealed class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}
