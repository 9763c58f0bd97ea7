// Stand-in for Unity's GameObject (not the engine): components, activation, hierarchy and scene membership.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene (or a prefab asset) holding a Transform and other components.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal SceneData sceneData;
        [NonSerialized] private Transform m_Transform;
        private bool m_Active = true;
        private int m_Layer;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components) : this(name, SceneData.Active, components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, SceneData scene, Type transformType)
        {
            this.name = name;
            sceneData = scene;
            scene?.roots.Add(this);
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.gameObject = this;
            components.Add(m_Transform);
        }

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error otherwise.
        /// </summary>
        public int layer
        {
            get => m_Layer;
            set => m_Layer = value;
        }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag
        {
            get => m_Tag;
            set => m_Tag = value;
        }

        public bool activeSelf => m_Active;

        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public SceneManagement.Scene scene => new SceneManagement.Scene(Root.sceneData);

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        /// <summary>
        /// In a loaded scene (not an asset) and not destroyed: gets messages.
        /// </summary>
        internal bool IsLive => !destroyed && Root.sceneData != null;

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            if (!value && wasActive && IsLive)
            {
                foreach (GameObject go in Subtree().Where(g => g.activeInHierarchy))
                {
                    foreach (MonoBehaviour b in go.Behaviours().Where(b => b.enabled && b.awoken))
                    {
                        b.StopAllCoroutines();
                        b.Send("OnDisable");
                    }
                }
            }
            m_Active = value;
            if (value && !wasActive)
            {
                ActivateTree();
            }
        }

        /// <summary>
        /// Awake at the first activation, then OnEnable, for every active behaviour of the subtree.
        /// </summary>
        internal void ActivateTree()
        {
            if (!IsLive || !activeInHierarchy)
            {
                return;
            }
            foreach (GameObject go in Subtree().Where(g => g.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in go.Behaviours().ToList())
                {
                    b.Enliven();
                }
            }
        }

        /// <summary>
        /// Unlike Unity, this stub does not add the components named by RequireComponent on the
        /// added type.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour b && IsLive && activeInHierarchy)
            {
                b.Enliven();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault(c => !(c as Object).destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().Where(c => !(c as Object).destroyed).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Unity returns only components on active objects unless includeInactive is passed, but
        /// this stub checks every parent, active or not.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Unity throws when the tag is not defined, but this stub just returns the objects whose
        /// tag string matches, which is none for an unknown tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.LiveObjects().Where(g => g.tag == tag).ToArray();
        }

        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().Where(b => !b.destroyed);

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject go in child.gameObject.Subtree())
                {
                    yield return go;
                }
            }
        }

        internal void MoveToScene(SceneData scene)
        {
            sceneData?.roots.Remove(this);
            sceneData = scene;
            scene?.roots.Add(this);
        }

        /// <summary>
        /// Builds a copy of this hierarchy, outside any scene and without messages.
        /// </summary>
        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name, (SceneData)null, transform.GetType());
            copy.m_Active = m_Active;
            copy.m_Layer = m_Layer;
            copy.m_Tag = m_Tag;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Where(c => c != transform))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            bool live = IsLive && activeInHierarchy;
            foreach (Component c in components.ToList())
            {
                c.DestroyComponent(live);
            }
            transform.SetParent(null, true);
            MoveToScene(null);
            base.DestroyNow();
        }
    }
}
