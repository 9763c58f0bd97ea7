// Stand-in for Unity's ParticleSystem.EmissionModule (not the engine): a view that writes through to its system.
namespace UnityEngine
{
    public sealed partial class ParticleSystem
    {
        /// <summary>
        /// The emission settings of a particle system; a copy of the struct still changes the system.
        /// </summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get => system.m_RateOverTime;
                set => system.m_RateOverTime = value;
            }
        }
    }
}
