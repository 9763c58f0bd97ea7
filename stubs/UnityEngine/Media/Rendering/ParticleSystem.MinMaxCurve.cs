// Stand-in for Unity's ParticleSystem.MinMaxCurve (not the engine): a constant value only.
namespace UnityEngine
{
    public sealed partial class ParticleSystem
    {
        /// <summary>
        /// A particle setting's value; a float converts to a constant one.
        /// </summary>
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }
}
