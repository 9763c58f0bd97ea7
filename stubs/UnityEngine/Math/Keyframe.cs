// Stand-in for Unity's Keyframe (not the engine): a time and a value on an AnimationCurve.
namespace UnityEngine
{
    /// <summary>
    /// One key of an AnimationCurve.
    /// </summary>
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }
}
