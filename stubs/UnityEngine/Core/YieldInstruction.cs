// Stand-in for Unity's YieldInstruction (not the engine): what a coroutine can wait on.
namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's coroutine waits.
    /// </summary>
    public class YieldInstruction
    {
    }
}
