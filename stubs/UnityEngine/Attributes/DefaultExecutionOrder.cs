// Stand-in for Unity's DefaultExecutionOrder (not the engine): read when ordering messages.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Orders a behaviour's messages relative to others; lower runs first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; }
    }
}
