// Stand-in for Unity's WaitForSeconds (not the engine): waits scaled time.
namespace UnityEngine
{
    /// <summary>
    /// Resumes a coroutine once the given seconds of scaled time have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
