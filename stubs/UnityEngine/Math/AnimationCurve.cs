// Stand-in for Unity's AnimationCurve (not the engine): linear between keys, clamped outside them.
namespace UnityEngine
{
    /// <summary>
    /// A curve through keys sorted by time; Evaluate interpolates linearly.
    /// </summary>
    [System.Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Keys;

        private AnimationCurve() : this(new Keyframe[0])
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get => m_Keys;
            set => m_Keys = value;
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
