// Stand-in for Unity's Coroutine (not the engine): runs an IEnumerator across frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private bool running;
        private int yieldFrame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>
        /// Runs the routine up to its next wait if what it waits on is over.
        /// </summary>
        internal void Advance(bool endOfFrame)
        {
            if (done || owner == null || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (running && !Ready(endOfFrame))
            {
                return;
            }
            running = true;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                waitingOn = top.Current;
                yieldFrame = Time.frameCount;
                if (waitingOn is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (waitingOn is WaitForSeconds wait)
                {
                    resumeTime = Time.time + wait.seconds;
                }
                return;
            }
            done = true;
        }

        private bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case WaitForEndOfFrame:
                    return endOfFrame;
                case WaitForSeconds:
                    return !endOfFrame && Time.frameCount > yieldFrame && Time.time >= resumeTime;
                case Coroutine other:
                    return !endOfFrame && other.done;
                case AsyncOperation operation:
                    return !endOfFrame && operation.isDone;
                default:
                    return !endOfFrame && Time.frameCount > yieldFrame;
            }
        }
    }
}
