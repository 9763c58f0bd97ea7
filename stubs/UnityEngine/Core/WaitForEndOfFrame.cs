// Stand-in for Unity's WaitForEndOfFrame (not the engine).
namespace UnityEngine
{
    /// <summary>
    /// Resumes a coroutine at the end of the frame, after OnGUI.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
