// Stand-in for Unity's Material (not the engine): a colour and named float properties.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Shader settings a renderer draws with: color and float properties by name.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private Color m_Color = Color.white;
        [NonSerialized] internal Renderer owner;

        /// <summary>
        /// A copy of source (a blank white material when source is null).
        /// </summary>
        public Material(Material source)
        {
            if (source != null)
            {
                name = source.name;
                m_Color = source.m_Color;
                floats = new Dictionary<string, float>(source.floats);
            }
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0;
        }
    }
}
