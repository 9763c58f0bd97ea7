// Stand-in for Unity's UnityEvent (not the engine): a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// An event without arguments; Invoke calls every added listener.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
