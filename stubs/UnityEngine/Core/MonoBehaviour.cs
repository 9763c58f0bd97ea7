// Stand-in for Unity's MonoBehaviour (not the engine): messages by name, coroutines, InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts; the engine calls their messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal int order;
        [NonSerialized] internal long sequence;

        /// <summary>
        /// Unity logs an error and starts nothing when the object is inactive. This stub still
        /// returns a Coroutine, which its first Advance marks done without logging anything.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Advance(false);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this))
            {
                c.done = true;
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.RepeatingInvoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        /// <summary>
        /// Awake (once) and OnEnable when the behaviour first becomes part of an active hierarchy.
        /// </summary>
        internal void Enliven()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Register(this);
                Send("Awake");
            }
            if (enabled && !destroyed && gameObject.activeInHierarchy)
            {
                Send("OnEnable");
            }
        }

        /// <summary>
        /// Calls the message's most derived declaration, private ones included; an exception is logged.
        /// </summary>
        internal bool Send(string message, object argument = null)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { argument } : null);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }
}
