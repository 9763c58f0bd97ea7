// Stand-in for Unity's Component (not the engine): a part of a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] private GameObject m_GameObject;

        public GameObject gameObject
        {
            get => m_GameObject;
            internal set => m_GameObject = value;
        }

        public Transform transform => m_GameObject.transform;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            if (!destroyed && !(this is Transform))
            {
                DestroyComponent(m_GameObject.IsLive && m_GameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// OnDisable and OnDestroy for a behaviour, then the component leaves its object.
        /// </summary>
        internal void DestroyComponent(bool live)
        {
            if (this is MonoBehaviour b && b.awoken)
            {
                if (live && b.enabled)
                {
                    b.Send("OnDisable");
                }
                b.Send("OnDestroy");
                Host.Unregister(b);
            }
            m_GameObject.components.Remove(this);
            destroyed = true;
        }
    }
}
