// Stand-in for Unity's AsyncOperation (not the engine): a coroutine waits until isDone.
namespace UnityEngine
{
    /// <summary>
    /// Work that finishes later; yielding it waits until it is done.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }
}
