// Stand-in for Unity's one-argument UnityEvent (not the engine): a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// An event with one argument; Invoke calls every added listener with it.
    /// </summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
